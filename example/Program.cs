// The example host: with no Unity here, it does the engine's part and no more. It loads build
// index 0, then reads commands from standard input, one a line, running 60 frames a second.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	public static void Main()
	{
		Scenes.Register();
		Application.LoadLevel(0);
		Engine.Frame();
		string line;
		while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
			Command(line);
	}

	public static void Command(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var arg = words.Length > 1 ? words[1] : "";
		switch (words.FirstOrDefault()) {
		case "wait" when float.TryParse(arg, out var seconds):
			for (int f = (int)Math.Round(seconds * 60); f > 0; f--)
				Engine.Frame();
			return;
		case "key" when Enum.TryParse<KeyCode>(arg, out var key):
			Engine.Press(key);
			Engine.Frame();
			return;
		case "click" when Click(arg, words.Skip(2).ToArray()):
		case "trigger" or "collide" when Touch(words[0], arg):
			Engine.Frame();
			return;
		case "render":
			// A 1920x1080 frame drawn to the screen through each enabled image effect.
			foreach (var fx in Engine.Objects.Where(g => g.activeSelf).SelectMany(g => g.GetComponents<glareFxCheapMobile>()).Where(fx => fx.enabled))
				Engine.Call(fx, "OnRenderImage", new RenderTexture(1920, 1080, 24) { name = "source" }, null);
			return;
		case "show":
			Show();
			return;
		}
		Console.WriteLine("no such command or object: " + line);
	}

	/// <summary>A UI button's On Click: a public method of a behaviour, with an int where given.</summary>
	static bool Click(string target, string[] rest)
	{
		var parts = target.Split('.');
		var behaviour = Engine.Objects.SelectMany(g => g.GetComponents<MonoBehaviour>()).FirstOrDefault(b => b.GetType().Name == parts[0]);
		if (parts.Length != 2 || behaviour == null || behaviour.GetType().GetMethod(parts[1]) == null || rest.Length > 1)
			return false;
		if (rest.Length == 0)
			return Engine.Call(behaviour, parts[1]);
		return int.TryParse(rest[0], out var n) && Engine.Call(behaviour, parts[1], n);
	}

	/// <summary>The physics engine's part: an object with that tag touches the driven car.</summary>
	static bool Touch(string how, string tag)
	{
		var other = GameObject.FindGameObjectWithTag(tag);
		var car = UnityEngine.Object.FindObjectOfType<player>();
		if (other == null || car == null)
			return false;
		return how == "trigger" ? Engine.Call(car, "OnTriggerEnter", other.GetComponent<Collider>())
			: Engine.Call(car, "OnCollisionEnter", new Collision(other));
	}

	static void Show()
	{
		Console.WriteLine("scene " + Engine.SceneName);
		foreach (var g in Engine.Objects) {
			var line = g.name + (g.activeSelf ? " on" : " off");
			if (!g.transform.position.Equals(default(Vector3)))
				line += " position " + g.transform.position;
			if (!g.transform.localRotation.eulerAngles.Equals(default(Vector3)))
				line += " rotation " + g.transform.localRotation.eulerAngles;
			if (g.GetComponent<Text>() is Text text)
				line += " text \"" + text.text + "\"";
			if (g.GetComponent<AudioSource>() is AudioSource audio)
				line += " audio " + (audio.enabled ? "enabled" : "disabled") + (audio.isPlaying ? " playing" : " stopped");
			Console.WriteLine(line);
		}
		foreach (var pref in Engine.Prefs)
			Console.WriteLine("PlayerPrefs " + pref.Key + " = " + pref.Value);
	}
}
