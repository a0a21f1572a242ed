// The engine's part: the scenes and the GameUI prefab as the editor would have saved them, built from
// what the scripts show that they hold. Art is blank: sprites, clips and particles hold no data.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	// The track runs down along x, a spline point every 100 units; the finish stands on a point.
	const int Points = 280;
	public const float FinishX = 23000;

	public static void Register () {
		Screen.width = 1920;
		Screen.height = 1080;
		Engine.AddScene (NavigationController.MainMenu, MainMenu);
		Engine.AddScene (NavigationController.Track, Track);
		if (Resources.Load ("Prefabs/GameUI") == null)
			GameUI ();
	}

	static void MainMenu () {
		var canvas = new GameObject ("Canvas");
		var menu = canvas.AddComponent<MainMenuController> ();
		canvas.AddComponent<ShareController> ();
		menu.menu_panel = Child (canvas, "menu_panel");
		menu.settings_panel = Child (canvas, "settings_panel", false);
		menu.info_panel = Child (canvas, "info_panel", false);
		menu.controls_panel = Child (canvas, "controls_panel", false);
		menu.fake_button = Child (canvas, "fake_button", false);
		menu.sound = Child (menu.settings_panel, "sound").AddComponent<Toggle> ();
		menu.music = Child (menu.settings_panel, "music").AddComponent<Toggle> ();
		menu.image = Child (canvas, "countdown").AddComponent<Image> ();
		menu.image.enabled = false;
		menu.timerSprites = Enumerable.Range (1, 5).Select (i => new Sprite { name = "timer" + i }).ToArray ();
	}

	static void Track () {
		var spline = new GameObject ("Spline");
		for (int i = 0; i < Points; i++)
			Child (spline, "point" + i).transform.position = On (i * 100);

		var bolide = new GameObject ("Bolide");
		bolide.AddComponent<AudioSource> ().clip = new AudioClip { name = "sled" };
		bolide.AddComponent<BoxCollider> ().size = new Vector3 (4, 2, 2);
		var ship = bolide.AddComponent<FlyingShip> ();
		ship.splineObject = spline;
		ship.Bobsleigh = Child (bolide, "Bobsleigh");
		ship.Bobsleigh.AddComponent<BolideController> ();
		ship.Bobsleigh.AddComponent<ShakeBolide> ();
		ship.defaultCamera = Child (ship.Bobsleigh, "Camera");
		ship.defaultCamera.AddComponent<Camera> ();
		ship.defaultCamera.AddComponent<AudioListener> ();
		ship.CBCamera = Child (ship.Bobsleigh, "CardboardMain");
		ship.leftParticlesPosition = Child (ship.Bobsleigh, "left_snow").AddComponent<ParticleSystem> ();
		ship.rightParticlesPosition = Child (ship.Bobsleigh, "right_snow").AddComponent<ParticleSystem> ();

		Box<SlowMotionTriger> (300, 20);
		Box<RightAngleTrigger> (1000, 800);
		Box<LeftAngleTrigger> (3000, 800);
		Box<FallingTrigger> (5000, 600);
		Box<FinishPointTriger> (FinishX, 1);
		var particles = new GameObject ("finish_particles").AddComponent<FinishParticlesTrigger> ();
		particles.finishParticles = new[] { "confetti_left", "confetti_right" }.Select (n => Child (particles.gameObject, n).AddComponent<ParticleSystem> ()).ToArray ();
		particles.transform.position = On (FinishX);

		new GameObject ("Zeppelin").AddComponent<Zeppelin> ().transform.position = new Vector3 (0, 150, 400);
		new GameObject ("GamePlay").AddComponent<GamePlayController> ();
	}

	// The prefab that GameUILoader loads: the in-race menu, hidden until a pause.
	static void GameUI () {
		var ui = new GameObject ("GameUI");
		Engine.AddAsset ("Prefabs/GameUI", ui);
		GameObject menu = Child (ui, "GameMenu", false);
		menu.AddComponent<Animator> ();
		ui.AddComponent<GameUIController> ().GameMenu = menu;
	}

	static Vector3 On (float x) { return new Vector3 (x, -x / 100, 0); }

	static void Box<T> (float x, float length) where T : Component {
		var zone = new GameObject (typeof (T).Name);
		zone.transform.position = On (x);
		zone.AddComponent<BoxCollider> ().size = new Vector3 (length, 40, 20);
		zone.AddComponent<T> ();
	}

	static GameObject Child (GameObject parent, string name, bool active = true) {
		var g = new GameObject (name);
		g.transform.parent = parent.transform;
		g.SetActive (active);
		return g;
	}
}
