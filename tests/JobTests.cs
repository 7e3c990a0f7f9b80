/*
 * Runs the game's scripts on the stub engine and checks each player-facing job through the example
 * host's commands. The constructor resets the shared static engine and queues the splash scene.
 * Run feeds command lines to Host.Command and returns only what they printed, and small helpers
 * read objects, texts and PlayerPrefs by name. The step arrays walk the menus to car selection,
 * level selection and level 0 of gameplay. Because the engine, PlayerPrefs and the console are
 * static, the assembly turns off parallel test runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each job of shared/JOBS.md, then the rules those jobs rest on; all run through
/// the example's scenes and commands.
/// </summary>
public class JobTests
{
	/// <summary>
	/// A waited frame is 1/60 s, so "wait 3" runs 180 frames, past the splash's two seconds, and
	/// "wait 0.1" runs six, enough to cross a one-frame loading scene.
	/// </summary>
	static readonly string[] ToCars = { "wait 3", "click MainMenueUI.PlayButtonClick", "wait 0.1" };
	static readonly string[] ToLevels = ToCars.Append("click TaxSelectionUI.NextButtonOnClick").Append("wait 0.1").ToArray();
	/// <summary>
	/// Picks level 0, the only one open while UnLocked is unset.
	/// </summary>
	static readonly string[] ToGame = ToLevels.Append("click SelectionUI.LevelSeletedButtonPressed 0").Append("wait 0.1").ToArray();
	readonly StringWriter output = new StringWriter();

	/// <summary>The engine afresh, with build index 0 loaded on the first frame.</summary>
	public JobTests()
	{
		// Reset comes before Register so that objects, prefs and time left by an earlier test are
		// gone. LoadLevel only marks index 0 pending, so the splash is built on the first frame of
		// the first Run.
		Engine.Reset();
		Scenes.Register();
		// The stub's Debug.Log writes to the console, so redirecting it here captures every log
		// line for Run.
		Console.SetOut(output);
		Application.LoadLevel(0);
	}

	/// <summary>Runs host commands and returns what they printed.</summary>
	string Run(params string[] commands)
	{
		// The length before the commands marks where this call's output starts; earlier output
		// stays in the writer.
		int from = output.GetStringBuilder().Length;
		foreach (var command in commands)
			Host.Command(command);
		return output.ToString().Substring(from);
	}

	/// <summary>
	/// Splitting on line feeds and trimming each piece drops carriage returns and empty lines.
	/// </summary>
	static string[] Lines(string text) => text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
	static GameObject Obj(string name) => Engine.Objects.First(g => g.name == name);
	static bool On(string name) => Obj(name).activeSelf;
	static string Text(string name) => Obj(name).GetComponent<Text>().text;
	static int Pref(string key) => PlayerPrefs.GetInt(key);
	static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
	static string Taxis() => string.Concat(Enumerable.Range(0, 3).Select(i => (On("Taxi " + i) ? "T" : "-") + (On("TaxiInfo " + i) ? "I" : "-")));
	/// <summary>
	/// Gives an L for each lock object still on, so "-LLLLLLLLL" means only level 0 is open.
	/// </summary>
	static string Locks() => string.Concat(Enumerable.Range(0, 10).Select(i => On("Lock " + i) ? "L" : "-"));

	[Fact]
	public void Splash_resets_coins_then_shows_the_banner_and_loads_the_menu_after_2_seconds()
	{
		PlayerPrefs.SetInt("TotalCoinsEarned", 70);
		PlayerPrefs.SetInt("carBuyed", 2);
		// 1.9 s is 114 frames, short of 120; the next 0.2 s adds 12 more and crosses two seconds.
		Assert.DoesNotContain("banner-id: show", Run("wait 1.9"));
		// The prefs set before the first frame are back to 0 by then.
		Assert.Equal((0, 0, "Splash"), (Pref("TotalCoinsEarned"), Pref("carBuyed"), Engine.SceneName));
		Assert.Contains("BannerView banner-id: show", Run("wait 0.2"));
		Assert.Equal("MainMenuScene", Engine.SceneName);
	}

	[Fact]
	public void Ads_manager_is_kept_alone_shows_or_reloads_the_interstitial_and_reports_events()
	{
		_ = AdManager.Instance; // read before any AdManager has woken
		Assert.Contains("AppLovin InitializeSdk", Run("wait 3"));
		var ads = Find<AdManager>();
		var shown = Run("click AdManager.ShowAdMobInterstitial");
		Assert.Contains("InterstitialAd interstitial-id: show", shown);
		Assert.Contains("HandleAdOpened event received from InterstitialAd", shown);
		// The stub's interstitial is spent by one show, so a second request finds none loaded and
		// only a load is printed.
		var reloaded = Run("click AdManager.ShowAdMobInterstitial");
		Assert.DoesNotContain(": show", reloaded);
		Assert.Contains("InterstitialAd interstitial-id: load", reloaded);
		Assert.Contains("BannerView banner-id: destroy", Run("click AdManager.HideAdMobBanner"));
		Assert.Contains("BannerView banner-id: show", Run("click AdManager.ShowAdMobBanner"));
		Assert.Contains("AppLovin ShowInterstitial", Run("click AdManager.showApplovin"));
		Assert.Contains("AppLovin ShowRewardedInterstitial", Run("click AdManager.showApplovinRewardedVideo"));
		// A reloaded splash brings a second copy, which destroys its banner and itself.
		SceneManager.LoadScene("Splash");
		Assert.Contains("BannerView banner-id: destroy", Run("wait 0.02"));
		// One frame is enough for the copy to remove itself, leaving the first manager alone.
		Assert.Same(ads, Engine.Objects.SelectMany(g => g.GetComponents<AdManager>()).Single());
		Run(ToCars);
		Assert.Same(ads, Find<AdManager>());
		Assert.Same(ads, AdManager.Instance);
	}

	[Fact]
	public void Main_menu_restores_time_scale_and_play_goes_through_loading_to_car_selection()
	{
		Run("wait 3");
		Time.timeScale = 0;
		// At timeScale 0, frames still run Update though time stands still, so the menu can put
		// the scale back.
		SceneManager.LoadScene("MainMenuScene");
		Run("wait 0.05");
		Assert.Equal(1, Time.timeScale);
		Run("click MainMenueUI.PlayButtonClick");
		Assert.Equal("LoadingScene", Engine.SceneName);
		Run("wait 0.02");
		Assert.Equal("CarSelection", Engine.SceneName);
	}

	[Fact]
	public void Menu_links_open_their_addresses_and_escape_quits()
	{
		var opened = Run("wait 3", "click MainMenuBackHandler.rateus", "click MainMenuBackHandler.facebook", "click MainMenuBackHandler.morefun");
		// Each link button prints a different https address through the stub's OpenURL.
		Assert.Equal(3, Lines(opened).Where(l => l.StartsWith("OpenURL https://")).Distinct().Count());
		Assert.False(Engine.HasQuit);
		// The pressed key holds for one frame only; Frame clears it at its end.
		Run("key Escape");
		Assert.True(Engine.HasQuit);
	}

	[Fact]
	public void Sound_buttons_play_and_stop_the_music_with_the_listener_on_by_default()
	{
		Run("wait 3", "click SoundControllerInWholeGame.AccSoundOn");
		var sound = Find<SoundControllerInWholeGame>();
		Assert.True(sound.Music.isPlaying && sound.AudioLisner.enabled);
		Run("click SoundControllerInWholeGame.AccSoundOFf");
		Assert.False(sound.Music.isPlaying);
	}

	[Fact]
	public void Sound_off_setting_disables_the_listener()
	{
		PlayerPrefs.SetInt("SoundOn", 1);
		Run("wait 3");
		Assert.False(Find<SoundControllerInWholeGame>().AudioLisner.enabled);
	}

	[Fact]
	public void Taxi_arrows_show_one_taxi_held_at_both_ends_with_buy_or_next_and_the_saved_coins()
	{
		Run("wait 3");
		// Set after the menu has loaded but before car selection, so the coins text shows 40.
		PlayerPrefs.SetInt("TotalCoinsEarned", 40);
		Run("click MainMenueUI.PlayButtonClick", "wait 0.1");
		Assert.Equal(("TI----", "40", true, false), (Taxis(), Text("CoinsText"), On("Next"), On("Buy")));
		// Three steps right from taxi 0 stop at taxi 2, the last; three steps left come back to
		// taxi 0.
		Run("click TaxSelectionUI.RightButtonOnClick", "click TaxSelectionUI.RightButtonOnClick", "click TaxSelectionUI.RightButtonOnClick");
		Assert.Equal(("----TI", false, true), (Taxis(), On("Next"), On("Buy")));
		Run("click TaxSelectionUI.LeftButtonOnClick", "click TaxSelectionUI.LeftButtonOnClick", "click TaxSelectionUI.LeftButtonOnClick");
		Assert.Equal("TI----", Taxis());
	}

	[Fact]
	public void Buying_a_taxi_debits_the_saved_coins_or_shows_the_cash_panel()
	{
		Run(ToCars);
		// Taxi 1 costs 1000 and the balance is 0, so the cash panel opens.
		Run("click TaxSelectionUI.RightButtonOnClick", "click TaxSelectionUI.buyCar");
		Assert.True(On("CashPanel"));
		Run("click TaxSelectionUI.ok");
		Assert.False(On("CashPanel"));
		// Three videos give 1500; buying taxi 1 takes 1000, leaving 500, and selects it.
		Run("click TaxSelectionUI.morecoinsvideo", "click TaxSelectionUI.morecoinsvideo", "click TaxSelectionUI.morecoinsvideo", "click TaxSelectionUI.buyCar");
		Assert.Equal((500, "500", 1), (Pref("TotalCoinsEarned"), Text("CoinsText"), Pref("SelectedTaxiNo")));
		Assert.Equal((true, false), (On("Next"), On("Buy")));
	}

	[Fact]
	public void Purchase_button_takes_an_amount_up_to_the_saved_balance()
	{
		Run(ToCars);
		// 501 is more than the balance of 500, so nothing is bought and Car1 stays 2; paying
		// exactly 500 then works.
		Run("click TaxSelectionUI.RightButtonOnClick", "click TaxSelectionUI.morecoinsvideo", "click TaxSelectionUI.VechiclePurchasedButonOnClick 501");
		Assert.Equal((500, 2), (Pref("TotalCoinsEarned"), Pref("Car1")));
		Run("click TaxSelectionUI.VechiclePurchasedButonOnClick 500");
		Assert.Equal((0, "0", 1), (Pref("TotalCoinsEarned"), Text("CoinsText"), Pref("Car1")));
	}

	[Fact]
	public void Coins_video_requests_an_interstitial_and_adds_500_coins()
	{
		Run(ToCars);
		Assert.Contains("InterstitialAd interstitial-id: show", Run("click TaxSelectionUI.morecoinsvideo"));
		Assert.Equal((500, "500"), (Pref("TotalCoinsEarned"), Text("CoinsText")));
	}

	[Fact]
	public void Next_saves_the_taxi_for_levels_and_back_returns_to_the_menu_each_with_an_interstitial()
	{
		Run(ToCars);
		var next = Run("click TaxSelectionUI.RightButtonOnClick", "click TaxSelectionUI.NextButtonOnClick", "wait 0.02");
		Assert.Equal((1, "LevelSelection"), (Pref("SelectedTaxiNo"), Engine.SceneName));
		Assert.Contains("InterstitialAd interstitial-id: show", next);
		Run("click SelectionUI.BackToMainMenuButtonPressed", "wait 0.02");
		Assert.Equal("CarSelection", Engine.SceneName);
		// The interstitial was shown at the Next step, so this request only loads a fresh one.
		Assert.Contains("InterstitialAd interstitial-id: load", Run("click TaxSelectionUI.BackButtonOnClick", "wait 0.02"));
		Assert.Equal("MainMenuScene", Engine.SceneName);
	}

	[Fact]
	public void Level_selection_opens_unlocked_levels_and_shows_the_dialogue_for_locked_ones()
	{
		Run(ToLevels);
		Assert.Equal("-LLLLLLLLL", Locks());
		// Level 1 is locked while UnLocked is unset, so the dialogue opens instead of a scene.
		Run("click SelectionUI.LevelSeletedButtonPressed 1");
		Assert.True(On("LockedDialogue"));
		Run("click SelectionUI.LockedDialogueHiding");
		Assert.False(On("LockedDialogue"));
		Assert.Contains("InterstitialAd interstitial-id: load", Run("click SelectionUI.LevelSeletedButtonPressed 0"));
		Assert.Equal((0, "LoadingScene2"), (Pref("LevelNo"), Engine.SceneName));
		Run("wait 0.02");
		Assert.Equal("GamePlay", Engine.SceneName);
	}

	[Fact]
	public void Level_locks_follow_the_saved_unlocked_count()
	{
		PlayerPrefs.SetInt("UnLocked", 3);
		Run(ToLevels);
		// UnLocked 3 opens levels 0 to 2.
		Assert.Equal("---LLLLLLL", Locks());
	}

	[Fact]
	public void Gameplay_keeps_the_chosen_level_places_the_chosen_taxi_and_switches_steering()
	{
		PlayerPrefs.SetInt("UnLocked", 4);
		Run(ToCars);
		// Two steps right choose taxi 2, which becomes Jeep 2; level 3 is open because UnLocked is
		// 4.
		Run("click TaxSelectionUI.RightButtonOnClick", "click TaxSelectionUI.RightButtonOnClick", "click TaxSelectionUI.NextButtonOnClick", "wait 0.02",
			"click SelectionUI.LevelSeletedButtonPressed 3", "wait 0.1");
		Assert.Equal("Level 3", Engine.Objects.Single(g => g.name.StartsWith("Level ")).name);
		Assert.Equal("Jeep 2", GameObject.FindGameObjectWithTag("Player").name);
		Transform start = Obj("StartPoint 3").transform, jeep = Obj("Jeep 2").transform;
		// Start point 3 is at (300, 0, 10), facing 105 degrees about y.
		Assert.Equal((start.position, start.localRotation), (jeep.position, jeep.localRotation));
		Assert.Equal((false, true, false, true), (RCC_Settings.instance.useAccelerometerForSteering, On("canOFF"), On("Buttons"), On("ButtonTilt")));
		Run("click GamePlayController.titleOn");
		Assert.Equal((true, false, true, false), (RCC_Settings.instance.useAccelerometerForSteering, On("canOFF"), On("Buttons"), On("ButtonTilt")));
	}

	[Fact]
	public void Level_timer_falls_60_a_second_pauses_resets_and_ends_the_run_once()
	{
		Run(ToGame);
		var timer = Find<DigitalTimer>();
		// 10000 at 60 a second is about 166.7 s, shown as 02:46.
		Assert.Equal((10000, "02:46"), (timer.MaxTime, Text("TimerText")));
		var before = timer.CurrentTime;
		Run("wait 1");
		// 60 frames should take about 60 off; the range leaves room on either side.
		Assert.InRange(before - timer.CurrentTime, 49, 63);
		Run("click DigitalTimer.PauseTimer");
		var paused = timer.CurrentTime;
		Run("wait 1");
		Assert.Equal(paused, timer.CurrentTime);
		Run("click DigitalTimer.ResumeTimer", "wait 1");
		Assert.True(timer.CurrentTime < paused);
		Run("click DigitalTimer.StopTimer");
		var stopped = timer.CurrentTime;
		Run("wait 1");
		Assert.Equal(stopped, timer.CurrentTime);
		Run("click DigitalTimer.ResetTimer");
		Assert.Equal(10000, timer.CurrentTime);
		// 10 runs out within one second, so the run ends during the next wait and must report it
		// only once.
		timer.CurrentTime = 10;
		Assert.Single(Lines(Run("click DigitalTimer.ResumeTimer", "wait 1")), l => l.StartsWith("Time's Up"));
		Assert.Equal((true, 0f), (On("LevelFailedPanel"), Time.timeScale));
		Time.timeScale = 1;
		Assert.DoesNotContain("Time's Up", Run("wait 1"));
	}

	[Fact]
	public void Level_timer_keeps_the_inspector_time_past_level_9()
	{
		PlayerPrefs.SetInt("UnLocked", 11);
		Run(ToLevels);
		// With UnLocked 11, level 10 can be picked; its timer keeps the 20000 set in the scene.
		Run("click SelectionUI.LevelSeletedButtonPressed 10", "wait 0.1");
		Assert.Equal(20000, Find<DigitalTimer>().MaxTime);
	}

	[Fact]
	public void Driving_collects_coins_loses_a_life_a_hit_and_finishes_opening_the_next_level()
	{
		Run(ToGame);
		var coin = Obj("Coin 0");
		// Coin 0 is the first active object tagged Coins. It gives 10 coins, the particle moves to
		// where it was, and it is destroyed, so it then equals null.
		Run("trigger Coins");
		Assert.Equal((10, "10", coin.transform.position), (Pref("TotalCoinsEarned"), Text("CoinsText"), Obj("CoinParticle").transform.position));
		Assert.True(coin == null);
		// Three hits bring the life text to 0 without failing; the fourth shows the failed panel.
		Run("collide traffic", "collide traffic", "collide traffic");
		Assert.Equal(("0", false), (Text("LifeText"), On("LevelFailedPanel")));
		Run("collide traffic");
		Assert.True(On("LevelFailedPanel"));
		// Finishing level 0 sets UnLocked to LevelNO + 2 = 2, which opens level 1.
		Run("trigger levelComplete");
		Assert.Equal((true, 2), (On("LevelCompletePanel"), Pref("UnLocked")));
	}

	[Fact]
	public void Finishing_a_replayed_level_keeps_later_levels_open()
	{
		PlayerPrefs.SetInt("UnLocked", 5);
		Run(ToGame);
		// 2 is below the saved 5, so UnLocked is left at 5.
		Run("trigger levelComplete");
		Assert.Equal(5, Pref("UnLocked"));
	}

	[Fact]
	public void Coins_turn_minus_20_degrees_about_y_each_frame()
	{
		Run(ToGame);
		var before = Obj("Coin 1").transform.localRotation.eulerAngles.y;
		// 30 frames at -20 degrees each turn the coin by -600 about y.
		Run("wait 0.5");
		Assert.Equal(new Vector3(0, before - 600, 0), Obj("Coin 1").transform.localRotation.eulerAngles);
	}

	[Fact]
	public void Glare_clamps_its_values_and_blurs_a_quarter_size_copy_between_two_buffers()
	{
		Run(ToGame);
		var glare = Find<glareFxCheapMobile>();
		// Intensity 12 is clamped to 10 and threshold -1 to 0, both on the component and in the
		// material.
		glare.intensity = 12;
		glare.threshold = -1;
		// The source is shrunk to a quarter, 1920x1080 to 480x270, in temp1. Two blur passes,
		// matching blurIteration 2, then copy temp1 to temp2 and back, and temp1 is drawn to the
		// screen with the glare shader.
		Assert.Equal(new[] {
			"BlitMultiTap source 1920x1080 -> temp1 480x270 with blur",
			"BlitMultiTap temp1 480x270 -> temp2 480x270 with blur",
			"BlitMultiTap temp2 480x270 -> temp1 480x270 with blur",
			"Blit temp1 480x270 -> screen with glare" }, Lines(Run("render")));
		// The material is a private field, so it is read by reflection.
		var material = (Material)typeof(glareFxCheapMobile).GetField("rbMaterial", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(glare);
		Assert.Equal((10f, 0f, 10f, 0f), ((float)material.values["_int"], (float)material.values["_threshold"], glare.intensity, glare.threshold));
	}

	[Fact]
	public void Glare_fastest_mode_blits_the_source_alone_and_no_shader_disables_it()
	{
		Run(ToGame);
		Find<glareFxCheapMobile>().fastestMode = true;
		Assert.Equal(new[] { "Blit source 1920x1080 -> screen with glare" }, Lines(Run("render")));
		var bare = new GameObject("Camera 2").AddComponent<glareFxCheapMobile>();
		// The new component has no shader, so on its first frame it logs the error and turns
		// itself off.
		Assert.Contains("Error: No glare shader assigned!", Run("wait 0.02"));
		Assert.False(bare.enabled);
	}

	[Fact]
	public void Race_buttons_print_their_numbers()
	{
		Run(ToGame);
		Assert.Equal(new[] { "1", "2", "3" }, Lines(Run("click FWD_BWD_GearHandle.RaceButtonDown", "click FWD_BWD_GearHandle.RaceButtonUp", "click FWD_BWD_GearHandle.GearTogleButtonPressed")));
	}
}
