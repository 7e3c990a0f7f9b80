// The scenes in build order, built as their scene files would be: objects, tags, components and
// inspector values.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Scenes
{
	/// <summary>
	/// Clears the table before adding, so later calls (each test's constructor makes one) do not
	/// append duplicates. List position is the build index: Splash is 0, which the host and the
	/// tests load first, and GamePlay is 6.
	/// </summary>
	public static void Register()
	{
		Engine.Scenes.Clear();
		Engine.Scenes.Add(("Splash", Splash));
		Engine.Scenes.Add(("MainMenuScene", MainMenu));
		// The loading screens hold no script of the game; each goes on to the next scene.
		Engine.Scenes.Add(("LoadingScene", () => SceneManager.LoadScene("CarSelection")));
		Engine.Scenes.Add(("CarSelection", CarSelection));
		Engine.Scenes.Add(("LevelSelection", LevelSelection));
		Engine.Scenes.Add(("LoadingScene2", () => SceneManager.LoadScene("GamePlay")));
		Engine.Scenes.Add(("GamePlay", GamePlay));
	}

	/// <summary>
	/// Every GameObject adds itself to Engine.Objects when made. An inactive object is passed over
	/// by the frame loop and by FindGameObjectWithTag, so its scripts get no Awake until something
	/// activates it.
	/// </summary>
	static GameObject Obj(string name, bool active = true, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		g.SetActive(active);
		return g;
	}

	static GameObject[] Objs(string name, int count, bool active = true) =>
		Enumerable.Range(0, count).Select(i => Obj(name + " " + i, active)).ToArray();

	static T Add<T>(string name) where T : Component, new() => Obj(name).AddComponent<T>();

	static void Splash()
	{
		var ads = Add<AdManager>("AdManager");
		ads.adMobBannerId = "banner-id";
		ads.Admobeinter = new[] { "interstitial-id" };
		Add<splashscnee>("Splash");
	}

	static void MainMenu()
	{
		var menu = Add<MainMenueUI>("MainMenu");
		menu.LoadingScreen = Obj("LoadingScreen", false);
		menu.ProgressBar = new Texture2D(1, 1) { name = "ProgressBar" };
		Add<MainMenuBackHandler>("BackHandler");
		var sound = Add<SoundControllerInWholeGame>("Sound");
		sound.AudioLisner = Add<AudioSource>("AudioLisner");
		sound.Music = Add<AudioSource>("Music");
	}

	static void CarSelection()
	{
		var ui = Add<TaxSelectionUI>("TaxSelection");
		ui.Taxies = Objs("Taxi", 3, false);
		ui.TaxiInfo = Objs("TaxiInfo", 3, false);
		ui.CoinsForPurchasingVechicles = Objs("CoinBadge", 3);
		ui.NextButton = Obj("Next");
		ui.BuyButton = Obj("Buy");
		ui.CashPanal = Obj("CashPanel", false);
		ui.LoadingScreen = Obj("LoadingScreen");
		ui.EarnedCoinsText = Add<Text>("CoinsText");
		// One price per taxi, in the same order as Taxies: the first costs nothing, the second
		// 1000 and the third 2000.
		ui.coinsReqToBuy = new[] { 0, 1000, 2000 };
	}

	static void LevelSelection()
	{
		var ui = Add<SelectionUI>("LevelSelection");
		ui.LockedObjects = Objs("Lock", 10);
		ui.LockedDialouge = Obj("LockedDialogue");
	}

	static void GamePlay()
	{
		var game = Add<GamePlayController>("GamePlay");
		game.LevelArr = Objs("Level", 10, false);
		game.PlayerPositionAtStart = Objs("StartPoint", 10);
		for (int i = 0; i < 10; i++) {
			// Start point i sits at x = 100·i, facing 30·i + 15 degrees about y; for i = 3 that is
			// (300, 0, 10) at 105 degrees, which the tests expect the chosen jeep to match.
			game.PlayerPositionAtStart[i].transform.position = new Vector3(100 * i, 0, 10);
			game.PlayerPositionAtStart[i].transform.localRotation.eulerAngles = new Vector3(0, 30 * i + 15, 0);
		}
		game.HelpDialogue = Obj("HelpDialogue", false);
		game.HelpingText = Add<Text>("HelpText");
		game.HelpTextArr = Enumerable.Range(1, 10).Select(i => "Drive to the finish of level " + i).ToArray();
		var coins = Add<Text>("CoinsText");
		var life = Add<Text>("LifeText");
		var particle = Obj("CoinParticle");
		game.jeeps = Enumerable.Range(0, 3).Select(i => {
			// Three jeeps tagged Player, made inactive, and sharing one coins text, one life text
			// and one particle object; in the tests, the taxi index chosen in CarSelection picks
			// the jeep with the same index.
			var jeep = Obj("Jeep " + i, false, "Player");
			var driver = jeep.AddComponent<player>();
			driver.coins = coins;
			driver.life = life;
			driver.particle = particle;
			jeep.AddComponent<RCC_CarControllerV3>();
			return jeep;
		}).ToArray();
		game.canOFF = Obj("canOFF");
		game.buttons = Obj("Buttons");
		game.buttontilt = Obj("ButtonTilt");

		var timer = Add<DigitalTimer>("Timer");
		// This is the scene's value; the tests see 10000 in level 0 but keep this 20000 in level
		// 10.
		timer.MaxTime = 20000;
		timer.TimerText = Add<Text>("TimerText");
		timer.UIHandler = Add<UIHandler>("UIHandler");
		timer.UIHandler.LevelFailedPanel = Obj("LevelFailedPanel", false);
		timer.UIHandler.LevelCompletePanel = Obj("LevelCompletePanel", false);

		for (int i = 0; i < 3; i++) {
			var coin = Obj("Coin " + i, true, "Coins");
			// Coins sit at z = 30, 50 and 70. FindGameObjectWithTag returns the first active match
			// in creation order, so a host trigger on Coins touches Coin 0 first.
			coin.transform.position = new Vector3(0, 1, 20 * i + 30);
			coin.AddComponent<CoinsMovement>();
			coin.AddComponent<Collider>();
		}
		Obj("TrafficCar", true, "traffic").AddComponent<Collider>();
		Obj("Finish", true, "levelComplete").AddComponent<Collider>();
		Add<FWD_BWD_GearHandle>("RaceButtons");
		var glare = Add<glareFxCheapMobile>("Camera");
		glare.shader = new Shader { name = "glare" };
		glare.blurShader = new Shader { name = "blur" };
		glare.lensDirt = new Texture2D(1, 1) { name = "lensDirt" };
		glare.blurIteration = 2;
		Add<SettingSpeed>("SettingSpeed");
	}
}
