// The start: does the engine's part alone (the scenes are in Scenes.cs), loads MainMenu and turns
// typed lines into what a player does, printing after each what the player sees and hears.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program {

	public static void Main () {
		Start ();
		Console.WriteLine (Status ());
		string line;
		while ((line = Console.ReadLine ()) != null)
			if (line.Trim () != "") {
				Do (line);
				Console.WriteLine (Status ());
			}
	}

	public static void Start () {
		Scenes.Register ();
		Application.LoadLevel (NavigationController.MainMenu);
		Engine.Frame (0);
		Engine.Frame (0.02f);
	}

	// "wait <seconds>" runs the engine at 50 frames a second; "tap" clicks in the next frame; any other
	// line calls a public method of a script in the scene, as a button wired in the editor would.
	public static void Do (string line) {
		string[] words = line.Trim ().Split (' ', 2);
		if (words[0] == "wait") {
			for (int i = (int)Math.Round (float.Parse (words[1], CultureInfo.InvariantCulture) * 50); i > 0; i--)
				Engine.Frame (0.02f);
			return;
		}
		if (words[0] == "tap")
			Engine.Click ();
		else
			Call (words[0], words.Length > 1 ? words[1] : null);
		// A scene loaded at the end of the first frame is seen after its Start, in the second.
		Engine.Frame (0.02f);
		Engine.Frame (0.02f);
	}

	static void Call (string name, string arg) {
		foreach (MonoBehaviour script in Object.FindObjectsOfType (typeof (MonoBehaviour))) {
			MethodInfo method = script.GetType ().GetMethods ().FirstOrDefault (m => m.Name == name
				&& m.DeclaringType.Assembly != typeof (Object).Assembly && m.GetParameters ().Length == (arg == null ? 0 : 1));
			if (method == null) continue;
			Type type = arg == null ? null : method.GetParameters ()[0].ParameterType;
			object value = type == typeof (GameObject) ? GameObject.Find (arg) : type == null ? null : Convert.ChangeType (arg, type, CultureInfo.InvariantCulture);
			try {
				method.Invoke (script, type == null ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine (e.InnerException);
			}
			return;
		}
		Console.Error.WriteLine ("No script in this scene has a public " + name + (arg == null ? "()" : "(" + arg + ")"));
	}

	public static string Status () {
		var settings = Find<SettingsController> ();
		var menu = Find<MainMenuController> ();
		if (menu != null) {
			string shown = string.Join (" ", new[] { menu.menu_panel, menu.settings_panel, menu.info_panel, menu.controls_panel, menu.fake_button }
				.Where (g => g.activeSelf).Select (g => g.name));
			return "MainMenu | shown: " + shown + " | sound " + On (menu.sound.isOn) + " | music " + On (menu.music.isOn)
				+ " | headset " + On (settings.IsActiveCBCamera) + " | theme " + (settings.GetComponent<AudioSource> ()?.isPlaying == true ? "playing" : "silent")
				+ " | countdown " + (menu.image.enabled ? menu.image.sprite?.name ?? "shown" : "off");
		}
		var game = Find<GamePlayController> ();
		if (game == null) return "no scene";
		var ship = Find<FlyingShip> ();
		var ui = Find<GameUIController> ();
		var finish = Find<FinishParticlesTrigger> ();
		Vector3 p = ship.transform.position, z = Find<Zeppelin> ().transform.position;
		string snow = (ship.leftParticlesPosition.isPlaying ? " left" : "") + (ship.rightParticlesPosition.isPlaying ? " right" : "");
		BolideController bolide = Find<BolideController> ();
		return "Track | speed " + F (game.Speed) + " | sled (" + F (p.x) + ", " + F (p.y) + ", " + F (p.z) + ") | angle " + F (bolide.angle)
			+ " | shake " + Vector3.Distance (p, bolide.transform.position).ToString ("0.000", CultureInfo.InvariantCulture)
			+ " | sled sound " + On (ship.GetComponent<AudioSource> ().isPlaying)
			+ " | time x" + F (Time.timeScale) + " | view " + (ship.CBCamera.activeSelf ? "CardboardMain" : ship.defaultCamera.GetComponent<Camera> ().enabled ? "default" : "none")
			+ " | game menu " + (ui.GameMenu.GetComponent<Animator> ().GetBool ("Visible") ? "shown" : "hidden")
			+ " | snow" + (snow == "" ? " off" : snow) + " | finish particles " + (finish.finishParticles.Any (f => f.isPlaying) ? "playing" : "off")
			+ " | zeppelin (" + F (z.x) + ", " + F (z.y) + ")";
	}

	static T Find<T> () where T : Object { return (T)Object.FindObjectOfType (typeof (T)); }
	static string On (bool on) { return on ? "on" : "off"; }
	static string F (float f) { return f.ToString ("0.##", CultureInfo.InvariantCulture); }
}
