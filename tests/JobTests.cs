// One test a job of shared/jobs.md, through the scenes as the example builds them and the lines a
// player types, then the rules that the jobs rest on. The engine is static, so nothing runs in parallel.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test builds its own starting point with Menu or Race, then drives the game only through
/// command lines given to Program.Do and through stepped frames. It checks the scene objects it
/// finds by type, or the text of Program.Status and of the console.
/// </summary>
public class JobTests {

	// The main menu, with the settings that outlive scenes back at their start-up values.
	static MainMenuController Menu () {
		// Earlier tests can leave time paused at 0 or in slow motion at 0.3, and these settings
		// survive scene loads, so each test starts from a scale of 1.
		Time.timeScale = 1;
		SettingsController settings = SettingsController.Instance;
		settings.IsActiveCBCamera = false;
		settings.IsActiveSound = true;
		// The flag is switched on before ChangeStateMusic is called, and the call is skipped when
		// music is already on, so ChangeStateMusic runs only when the flag actually changes.
		if (!settings.IsActiveMusic) {
			settings.IsActiveMusic = true;
			settings.ChangeStateMusic ();
		}
		Program.Start ();
		return Find<MainMenuController> ();
	}

	/// <summary>
	/// Choosing phone controls loads the track at once, so the GamePlayController can be found
	/// straight after the commands, with no frames stepped.
	/// </summary>
	static GamePlayController Race () {
		Menu ();
		Play ("ShowControlsPanel", "ChangeControlsPhoneState");
		return Find<GamePlayController> ();
	}

	/// <summary>
	/// Lines run in order; besides button names, a line can be "wait N" in seconds or "tap".
	/// </summary>
	static void Play (params string[] lines) { foreach (string line in lines) Program.Do (line); }

	/// <summary>
	/// The condition is checked before each frame, so a condition that already holds costs no
	/// frame. The assert fails after 2000 frames of 0.02 s, which is the 40 s in its message.
	/// </summary>
	static void Until (Func<bool> seen) {
		for (int frames = 0; !seen (); frames++) {
			Assert.True (frames < 2000, "not seen within 40 s");
			Engine.Frame (0.02f);
		}
	}

	/// <summary>
	/// Unity's FindObjectOfType gives null when no such object exists, and the cast keeps that
	/// null.
	/// </summary>
	static T Find<T> () where T : Object { return (T)Object.FindObjectOfType (typeof (T)); }

	/// <summary>
	/// Console.Out or Console.Error is read as an argument before the swap, so old is the writer to
	/// restore. The finally restores it even when act throws, including a failing assert.
	/// </summary>
	static string Printed (TextWriter old, Action act, Action<TextWriter> set) {
		var text = new StringWriter ();
		set (text);
		try { act (); } finally { set (old); }
		return text.ToString ();
	}

	static string Out (Action act) { return Printed (Console.Out, act, Console.SetOut); }
	static string Err (Action act) { return Printed (Console.Error, act, Console.SetError); }

	[Fact]
	public void Panels_show_with_the_fake_button_and_HideUI_hides_the_last_one () {
		MainMenuController menu = Menu ();
		Play ("ShowSettings", "ShowTutorialInfo");
		Assert.True (menu.settings_panel.activeSelf && menu.info_panel.activeSelf && menu.fake_button.activeSelf);
		Play ("HideUI");
		Assert.False (menu.info_panel.activeSelf || menu.fake_button.activeSelf);
		Assert.True (menu.settings_panel.activeSelf);
		Play ("ShowControlsPanel");
		Assert.Contains ("shown: menu_panel settings_panel controls_panel fake_button", Program.Status ());
	}

	[Fact]
	public void Studio_site_opens_its_address () {
		Menu ();
		// This command is observed only through the line it writes to the console.
		Assert.Contains ("OpenURL http://www.studio.example", Out (() => Play ("RedirectToTribeSite")));
	}

	[Fact]
	public void Headset_mode_is_set_by_EnableCB_and_DisableCB () {
		Menu ();
		Play ("EnableCB");
		Assert.True (SettingsController.Instance.IsActiveCBCamera);
		Play ("DisableCB");
		Assert.False (SettingsController.Instance.IsActiveCBCamera);
	}

	[Fact]
	public void Sound_flips_with_its_toggle_and_the_sled_loops_only_while_on () {
		// Sound turned off on the menu keeps the sled silent once the track loads. Race calls
		// Menu, which turns sound back on, so the second sled loops.
		MainMenuController menu = Menu ();
		Play ("ChangeSoundState");
		Assert.False (SettingsController.Instance.IsActiveSound || menu.sound.isOn);
		Play ("ShowControlsPanel", "ChangeControlsPhoneState");
		Assert.False (Find<FlyingShip> ().GetComponent<AudioSource> ().isPlaying);
		Race ();
		AudioSource sled = Find<FlyingShip> ().GetComponent<AudioSource> ();
		Assert.True (sled.isPlaying && sled.loop);
	}

	[Fact]
	public void Music_plays_the_theme_flips_with_its_toggle_and_lasts_across_scenes () {
		MainMenuController menu = Menu ();
		// The theme's AudioSource sits on the settings singleton, so the Assert.Same below shows
		// that the same component outlives the switch to the track scene.
		AudioSource theme = SettingsController.Instance.GetComponent<AudioSource> ();
		Assert.Equal ("MainTheme", theme.clip.name);
		Assert.True (theme.isPlaying && theme.loop);
		Play ("ChangeMusicState");
		Assert.False (SettingsController.Instance.IsActiveMusic || menu.music.isOn || theme.isPlaying);
		// Music is turned back on before the track loads, so the theme must still be playing
		// there.
		Play ("ChangeMusicState", "EnableCB", "ShowControlsPanel", "ChangeControlsPhoneState");
		Assert.NotNull (Find<GamePlayController> ());
		Assert.True (theme.isPlaying && SettingsController.Instance.IsActiveMusic);
		Assert.Same (theme, SettingsController.Instance.GetComponent<AudioSource> ());
	}

	[Fact]
	public void Phone_controls_turn_headset_mode_off_and_load_the_track_at_once () {
		Menu ();
		// Headset mode is switched on first, so the assert shows that phone controls clear it
		// rather than leave it as it was.
		Play ("EnableCB", "ShowControlsPanel", "ChangeControlsPhoneState");
		Assert.False (SettingsController.Instance.IsActiveCBCamera);
		Assert.StartsWith ("Track | speed 10 |", Program.Status ());
	}

	[Fact]
	public void Headset_controls_count_down_five_sprites_then_load_the_track () {
		MainMenuController menu = Menu ();
		// The waits below add up to 1.4 s with no sprite, timer1 at 1.5 s, timer4 at 6.0 s, and
		// the headset view at 7.5 s.
		Play ("ShowControlsPanel", "ChangeControlsCBState");
		Assert.True (SettingsController.Instance.IsActiveCBCamera && menu.image.enabled);
		Assert.False (menu.menu_panel.activeSelf || menu.controls_panel.activeSelf);
		Play ("wait 1.4");
		Assert.Null (menu.image.sprite);
		Play ("wait 0.1");
		Assert.Equal ("timer1", menu.image.sprite.name);
		Play ("wait 4.5");
		Assert.Equal ("timer4", menu.image.sprite.name);
		Play ("wait 1.5");
		Assert.Contains ("view CardboardMain", Program.Status ());
	}

	[Fact]
	public void Share_hands_a_screen_sized_picture_to_the_share_plugin () {
		Menu ();
		// Only the share command's console output is checked, for the title and the picture size.
		string shared = Out (() => Play ("FacebookShare"));
		Assert.Contains ("Share \"Bobsleigh via Cardboard\"", shared);
		Assert.Contains ("1920x1080 picture", shared);
	}

	[Fact]
	public void Race_loads_the_game_UI_out_of_view_and_the_sled_follows_the_spline_as_the_speed_rises () {
		// The game UI is parked at x 10000, away from the camera. Speed starts at 10.001, and
		// within 0.3 s it rises one step of 10, to 20.001.
		GamePlayController game = Race ();
		Assert.NotNull (game.GetComponent<GameUILoader> ());
		Assert.Equal (10000, Find<GameUIController> ().transform.position.x);
		Assert.Equal (10.001f, game.Speed, 3);
		Assert.Contains ("view default", Program.Status ());
		Play ("wait 0.3");
		Assert.Equal (20.001f, game.Speed, 3);
		Play ("wait 3");
		Vector3 sled = Find<FlyingShip> ().transform.position;
		Assert.True (sled.x > 150);
		// The track falls one unit for every hundred along x. For example, a sled at x 200 should
		// be at y -2, checked to one decimal.
		Assert.Equal (-sled.x / 100, sled.y, 1);
	}

	[Fact]
	public void Curves_tilt_the_bolide_play_the_winds_and_set_the_shake_amplitude () {
		GamePlayController game = Race ();
		BolideController bolide = Find<BolideController> ();
		FlyingShip ship = Find<FlyingShip> ();
		// The right curve plays the right wind alone and sets the amplitude to 1.4. After the
		// curve the amplitude falls back to 0.3.
		Until (() => bolide.angleRotation == AngleRotation.RIGHT_FW);
		Assert.True (ship.rightParticlesPosition.isPlaying && !ship.leftParticlesPosition.isPlaying);
		Assert.Equal (1.4f, game.amplitude);
		Until (() => bolide.angleRotation == AngleRotation.RIGHT_BW);
		// Held at -30 inside the curve; the frame that leaves it takes the first degree back.
		Assert.Equal (-31, bolide.angle);
		Assert.True (ship.leftParticlesPosition.isPlaying);
		Play ("wait 1");
		Assert.False (ship.rightParticlesPosition.isPlaying || ship.leftParticlesPosition.isPlaying);
		Assert.Equal (0.3f, game.amplitude);
		// From -31 to -81 in 1 s is 50 frames of 0.02 s at one degree a frame. Likewise, the 0.2 s
		// wait below takes -91 to -101.
		Assert.Equal (-81, bolide.angle);
		Until (() => bolide.angleRotation == AngleRotation.LEFT_FW);
		Assert.Equal (-91, bolide.angle);
		Play ("wait 0.2");
		Assert.Equal (-101, bolide.angle);
		Assert.True (ship.leftParticlesPosition.isPlaying && !ship.rightParticlesPosition.isPlaying);
		Until (() => bolide.angleRotation == AngleRotation.LEFT_BW);
		Assert.True (ship.rightParticlesPosition.isPlaying);
		Play ("wait 0.2");
		Assert.True (bolide.angle > -150 && bolide.angle < -90);
	}

	// The largest move of the tilting bolide against the sled in ten frames.
	static float Shake () {
		Transform sled = Find<FlyingShip> ().transform, bolide = Find<BolideController> ().transform;
		float most = 0;
		for (int i = 0; i < 10; i++) {
			Vector3 before = bolide.position - sled.position;
			Engine.Frame (0.02f);
			most = Math.Max (most, Vector3.Distance (before, bolide.position - sled.position));
		}
		return most;
	}

	[Fact]
	public void The_bolide_shakes_by_speed_and_harder_while_falling () {
		// At start speed the shake stays under 0.001. Past x 4000 it lies between 0.001 and 0.04,
		// and while falling it exceeds 0.05.
		GamePlayController game = Race ();
		Assert.True (Shake () < 0.001f);
		Until (() => Find<FlyingShip> ().transform.position.x > 4000);
		float fast = Shake ();
		Assert.True (fast > 0.001f && fast < 0.04f);
		Until (() => game._isFalling);
		Assert.True (Shake () > 0.05f);
	}

	[Fact]
	public void Slow_motion_holds_time_at_0_3_without_shaking_then_raises_the_speed_by_50_a_step () {
		GamePlayController game = Race ();
		// Time scale must equal 0.3 exactly, and shaking stays stopped for as long as it does.
		Until (() => Time.timeScale == 0.3f);
		Assert.True (game._stopShaking);
		Until (() => Time.timeScale == 1);
		Assert.False (game._stopShaking);
		float speed = game.Speed;
		Play ("wait 0.3");
		// At race start the same 0.3 s wait added only 10. Here the expected gain is 60, which is
		// 50 more.
		Assert.Equal (speed + 50 + 10, game.Speed, 3);
	}

	[Fact]
	public void Finish_plays_its_particles_and_the_winds_stops_the_sled_and_returns_to_the_menu () {
		GamePlayController game = Race ();
		FinishParticlesTrigger finish = Find<FinishParticlesTrigger> ();
		FlyingShip ship = Find<FlyingShip> ();
		// The finish trigger is a thin box, 0.5 deep and 10 by 10 across.
		Assert.Equal (new Vector3 (.5f, 10f, 10f), Find<FinishPointTriger> ().GetComponent<BoxCollider> ().size);
		Until (() => finish.finishParticles.All (p => p.isPlaying));
		// The finish particles must start within 60 units past FinishX.
		Assert.InRange (ship.transform.position.x, Scenes.FinishX, Scenes.FinishX + 60);
		Assert.True (ship.leftParticlesPosition.isPlaying && ship.rightParticlesPosition.isPlaying);
		Until (() => !game.IsCanMove);
		Assert.True (game.Speed < 1);
		Assert.False (ship.leftParticlesPosition.isPlaying || ship.rightParticlesPosition.isPlaying);
		// Once stopped, the sled must not move for 4.8 s. By 5.1 s the main menu has loaded.
		float stop = ship.transform.position.x;
		Play ("wait 4.8");
		Assert.Equal (stop, ship.transform.position.x);
		Play ("wait 0.3");
		Assert.StartsWith ("MainMenu", Program.Status ());
	}

	[Fact]
	public void Pause_freezes_time_until_GoPlay_and_a_headset_tap_hides_CardboardMain () {
		MainMenuController menu = Menu ();
		// A wait of 7.6 s is just past the 7.5 s countdown, so the tap reaches the loaded track.
		// The tap pauses the game: time is frozen and the game menu is visible.
		Play ("ShowControlsPanel", "ChangeControlsCBState", "wait 7.6", "tap");
		GameObject cardboard = Find<FlyingShip> ().CBCamera;
		Animator gameMenu = Find<GameUIController> ().GameMenu.GetComponent<Animator> ();
		Assert.False (cardboard.activeSelf);
		Assert.True (gameMenu.GetBool ("Visible") && gameMenu.gameObject.activeSelf);
		Assert.Equal (0, Time.timeScale);
		Play ("GoPlay");
		Assert.True (cardboard.activeSelf);
		Assert.False (gameMenu.GetBool ("Visible"));
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void RestartLevel_starts_the_race_anew_and_GoToMainMenu_runs_time_again () {
		GamePlayController game = Race ();
		Play ("wait 3", "RestartLevel");
		// RestartLevel destroys the old controller, and Unity's bool conversion of a destroyed
		// Object is false.
		Assert.False (game);
		// After the restart the status is back to speed 10, with the sled at its starting point.
		Assert.StartsWith ("Track | speed 10 | sled (0.2, -0, 0)", Program.Status ());
		// Pause sets the time scale to 0, so the final assert shows that GoToMainMenu sets it back
		// to 1.
		Play ("Pause", "GoToMainMenu");
		Assert.StartsWith ("MainMenu", Program.Status ());
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void The_zeppelin_drifts_and_bobs_up_then_down () {
		Race ();
		Transform zeppelin = Find<Zeppelin> ().transform;
		Vector3 start = zeppelin.position;
		// The zeppelin keeps drifting on x. Its y rises over the first 4 s and is lower 6 s later.
		Play ("wait 4");
		Vector3 up = zeppelin.position;
		Assert.True (up.x > start.x && up.y > start.y);
		Play ("wait 6");
		Assert.True (zeppelin.position.x > up.x && zeppelin.position.y < up.y);
	}

	[Fact]
	public void Animations_play_forward_backward_and_to_the_end_and_a_guarded_play_waits_for_its_end () {
		var door = new GameObject ("door");
		Animation animation = door.AddComponent<Animation> ();
		// The asserts below play clips named after the object, "door" and "door_hide".
		animation.AddClip (new AnimationClip { length = 2 }, "door");
		animation.AddClip (new AnimationClip { length = 1 }, "door_hide");
		AnimationEvent clipEvents = door.AddComponent<AnimationEvent> ();
		AnimationManager manager = AnimationManager.Instance;

		manager.PlayAnimationForward (door);
		Assert.True (animation.IsPlaying ("door") && manager.AnimationIsRunning);
		// While the first clip is still running, this play is refused. It goes through only after
		// OnAnimationEnd reports the end.
		manager.PlayAnimationHideForward (door);
		Assert.False (animation.IsPlaying ("door_hide"));
		clipEvents.OnAnimationEnd ();
		manager.PlayAnimationHideForward (door);
		Assert.True (animation.IsPlaying ("door_hide"));

		manager.PlayAnimationBackwardAnyway (door);
		Assert.True (animation.IsPlaying ("door"));
		// Playing backward starts from the clip's end, time 2 for a clip of length 2, at speed -1.
		Assert.Equal (2, animation["door"].time);
		Assert.Equal (-1, animation["door"].speed);
		manager.RewindAnimationToEnd (door, "door_hide");
		Assert.Equal (1, animation["door_hide"].normalizedTime);

		bool next = false;
		// Firing the event runs DoNext, and StartOtherAnimation then plays the named clip.
		manager.DoNext = () => next = true;
		clipEvents.OnEventDetect ();
		clipEvents.StartOtherAnimation ("door");
		Assert.True (next && animation.IsPlaying ("door"));
	}

	[Fact]
	public void Resources_load_by_kind_with_placeholders_and_the_atlas_fall_back () {
		Scenes.Register ();
		var first = new Sprite { name = "a.png" };
		var second = new Sprite { name = "b.png" };
		Engine.AddAsset ("Atlases/ui", first);
		Engine.AddAsset ("Atlases/ui", second);
		Assert.Same (second, ResourcesManager.LoadAtlasSprite ("ui", "b"));
		// An unknown sprite name in a known atlas falls back to the atlas's first sprite, while an
		// unknown atlas gives null.
		Assert.Same (first, ResourcesManager.LoadAtlasSprite ("ui", "c"));
		Assert.Null (ResourcesManager.LoadAtlasSprite ("none", "b"));

		// A missing customization gives a placeholder named after the request. Found prefabs come
		// back as instances, with Unity's "(Clone)" suffix.
		Assert.Equal ("hat_Placeholder", ResourcesManager.LoadCustomization ("hat").name);
		Engine.AddAsset ("Customization/scarf", new GameObject ("scarf"));
		Assert.Equal ("scarf(Clone)", ResourcesManager.LoadCustomization ("scarf").name);
		Assert.NotNull (ResourcesManager.LoadObjectPrefab ("GameUI").GetComponent<GameUIController> ().GameMenu);
		Engine.AddAsset ("Particles/snow", new GameObject ("snow"));
		Assert.Equal ("snow(Clone)", ResourcesManager.LoadParticle ("snow").name);

		var font = new Font ();
		var sprite = new Sprite ();
		var image = new Texture2D (4, 4, TextureFormat.RGB24, false);
		Engine.AddAsset ("Fonts/plain", font);
		Engine.AddAsset ("UI/button", sprite);
		Engine.AddAsset ("Textures/snow", image);
		Assert.Same (font, ResourcesManager.LoadFont ("plain"));
		Assert.Same (sprite, ResourcesManager.LoadUISprite ("button"));
		Assert.Same (image, ResourcesManager.LoadImage ("snow"));
		Assert.Equal ("MainTheme", ResourcesManager.LoadMusic ().name);
	}

	/// <summary>
	/// These nested types belong to this test alone, so no other test can already have created
	/// their instances.
	/// </summary>
	class Found : SA_Singleton<Found> {}
	class Made : SA_Singleton<Made> {}

	[Fact]
	public void Singleton_finds_the_scene_object_or_makes_one_named_after_its_type () {
		// An instance already in the scene is returned as is. For a type with none, one is
		// created, named after the type, and it can then be found in the scene.
		Found found = new GameObject ("in the scene").AddComponent<Found> ();
		Assert.Same (found, Found.Instance);
		Assert.Equal ("Made", Made.Instance.name);
		Assert.Same (Made.Instance, Object.FindObjectOfType (typeof (Made)));
	}

	[Fact]
	public void Braking_steps_by_speed_and_stops_under_1 () {
		GamePlayController game = Race ();
		// The cut depends on the speed: 400 at 1000 and 1050, 50 at 200 and 500, and 10 at 150.
		// For example, 150 becomes 140.
		foreach (var (from, to) in new[] { (1050f, 650f), (1000f, 600f), (500f, 450f), (200f, 150f), (150f, 140f) }) {
			game.Speed = from;
			game.DecreaseSpeed (0);
			Assert.Equal (to, game.Speed);
			Assert.True (game.IsCanMove);
		}
		// Below 1 the speed is left unchanged, but movement stops and shaking stops.
		game.Speed = 0.5f;
		game.DecreaseSpeed (0);
		Assert.Equal (0.5f, game.Speed);
		Assert.False (game.IsCanMove);
		Assert.True (game._stopShaking);
	}

	[Fact]
	public void The_bolide_tilts_no_further_than_its_limits_and_back_to_level () {
		Race ();
		// Paused, the sled holds still while the bolide goes on tilting a degree a frame.
		Play ("Pause");
		BolideController bolide = Find<BolideController> ();
		// A wait of 1.3 s is 65 frames, enough to reach each limit in turn. The z euler angle is
		// the tilt plus 90, taken modulo 360: -30 gives 60, -90 gives 0, and -150 gives 300.
		foreach (var (turn, limit) in new[] { (AngleRotation.RIGHT_FW, -30f), (AngleRotation.RIGHT_BW, -90f), (AngleRotation.LEFT_FW, -150f), (AngleRotation.LEFT_BW, -90f) }) {
			bolide.angleRotation = turn;
			Play ("wait 1.3");
			Assert.Equal (limit, bolide.angle);
			Assert.Equal ((limit + 450) % 360, bolide.transform.eulerAngles.z, 1);
		}
	}

	[Fact]
	public void A_pause_holds_the_speed_steps_until_GoPlay () {
		GamePlayController game = Race ();
		Play ("Pause", "wait 2");
		// After 2 s paused the speed is still at its start value of 10.001, and it takes its first
		// step of 10 only after GoPlay.
		Assert.Equal (10.001f, game.Speed, 3);
		Assert.Contains ("game menu shown", Program.Status ());
		Play ("GoPlay", "wait 0.3");
		Assert.Equal (20.001f, game.Speed, 3);
	}

	[Fact]
	public void The_sled_stops_at_the_end_of_the_spline () {
		GamePlayController game = Race ();
		Until (() => !game.IsCanMove);
		// Even after a speed increase of 300 and 4 s more, the sled stays at x 27900. The console
		// error output holds "end!" but no exception.
		string errors = Err (() => Play ("IncreaseSpeed 300", "wait 4"));
		Assert.Equal (27900, Find<FlyingShip> ().transform.position.x, 0);
		Assert.Contains ("end!", errors);
		Assert.DoesNotContain ("Exception", errors);
	}
}
