/*
 * Controls race speed as a float ramped by coroutines: starting a race raises it in 50 steps, and
 * finishing lowers it in steps until movement stops, then returns to the main menu. It also pauses
 * the game when the screen is tapped in Cardboard mode, and starts and stops the snow-wind effects
 * through the UI controller.
 */
using UnityEngine;
using System.Collections;

public class GamePlayController : SA_Singleton<GamePlayController> {

	public const int middleAcceleration = 50;

	private const float min_speed = 0.001F;
	private const float max_speed = 1000;

	private const int startAcceleration = 10;
	private const int speed_ticks = 50;

	private float _speed;
	private bool _isCanMove;

	private int maxSpeedReduction = 600; 

	// camera shake

	public bool _isFalling;
	public bool _stopShaking;
	public float amplitude = 1f;
	public GameObject bolide;
	public GameObject cbCamera;

	/// <summary>
	/// Speed ramping starts before the Bolide and its CardboardMain child are looked up, so those
	/// lookups need objects with exactly those names in the scene.
	/// </summary>
	private void Awake(){
		gameObject.AddComponent<GameUILoader> ();
		StartRace ();
		bolide = GameObject.Find("Bolide");
		cbCamera = bolide.FindInChildren ("CardboardMain");
	}

	private void Update(){
		if(SettingsController.Instance.IsActiveCBCamera)
			if (Input.GetMouseButtonDown (0)) {
				cbCamera.SetActive(false);
				GameUIController.Instance.Pause ();

			}
	}

	private void OnDestroy(){
		Destroy (this);
	}

	/// <summary>
	/// Speed starts near zero and gains 10 every 0.3 s for 50 ticks, reaching about 500 after 15 s.
	/// </summary>
	public void StartRace(){
		Speed = min_speed;
		IncreaseSpeed (startAcceleration);
	}

	/// <summary>
	/// Time.timeScale is reset to 1 before loading, because a time scale of 0 would leave
	/// WaitForSeconds in the ramp coroutine stalled.
	/// </summary>
	public void RestartLevel(){
		StartRace ();
		Time.timeScale = 1;
		NavigationController.LoadLevel (NavigationController.Track);
	}

	public void GoToMainMenu(){
		Time.timeScale = 1;
		Speed = min_speed;
		IsCanMove = false;
		NavigationController.LoadLevel (NavigationController.MainMenu);
	}

	public void FinishRace(){
		GameUIController.Instance.enableFinishParticles = true;
		DecreaseSpeed (maxSpeedReduction);
	}

	public void IncreaseSpeed(int acceleration){
		IsCanMove = true;
		StartCoroutine ("IncreasingSpeed",acceleration);
	}

	public void DecreaseSpeed(int acceleration){
		StartCoroutine ("DecreasingSpeed",acceleration);
	}

	public float Speed {
		get {
			return _speed;
		}
		set {
			_speed = value;
		}
	}

	public bool IsCanMove {
		get {
			return _isCanMove;
		}
		set {
			_isCanMove = value;
		}
	}

	IEnumerator IncreasingSpeed(int acceleration){	
		for (int i = 0; i< speed_ticks; i++) {
			Speed += acceleration;
			yield return new WaitForSeconds (0.3f);
		}
	}

	/// <summary>
	/// Every 0.1 s, speed drops by 400 at or above 1000, by 50 from 200 up, and by 10 below 200;
	/// below 1, movement and snow stop. Example: from 500, six ticks reach 200, one more gives 150,
	/// fifteen reach 0, and the next tick stops. After at most 50 ticks and a 5 s wait, the main
	/// menu loads in every case.
	/// </summary>
	IEnumerator DecreasingSpeed(int acceleration){
		StoppingEnableSnowParticles ();

		for (int i = 0; i< speed_ticks; i++) {
			if (Speed < 1) {
				IsCanMove = false;
				GamePlayController.Instance._stopShaking = true;
				StoppingDisableSnowParticles ();
				break;
			} else if (Speed < max_speed) {
				if (Speed < 200) {
					Debug.Log ("Speed < 200 " + Speed);
					Speed -= 10;
				} else {
					Speed -= middleAcceleration;
				}
			} else {
				Debug.Log ("Speed " + Speed);
				Speed -= (middleAcceleration*8);
			}
			yield return new WaitForSeconds (0.1f);
		}
		yield return new WaitForSeconds (5);
		NavigationController.LoadLevel (NavigationController.MainMenu);
	}

	// -------snow

	void StoppingEnableSnowParticles(){
		GameUIController.Instance.PlayRightSnowWind ();
		GameUIController.Instance.PlayLeftSnowWind ();
	}

	void StoppingDisableSnowParticles(){
		GameUIController.Instance.StopRightSnowWind ();
		GameUIController.Instance.StopLeftSnowWind ();
	}

}
