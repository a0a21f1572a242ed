/*
 * Each frame steps an angle by one degree toward a limit chosen by angleRotation and applies it,
 * offset by 90, as the object's z rotation, so -90 means no tilt.
 */
using UnityEngine;

public class BolideController : SA_Singleton<BolideController> {

	public float angle = -90;
	public float radius = 10;

	private float max_angle = -30;
	private float min_angle = -150;
	private float def_angle = -90;

	private float step = 1;

	public AngleRotation angleRotation = AngleRotation.NONE;

	private void Start () {
		transform.position = transform.parent.position;
	}

	private void OnDestroy(){
		Destroy (this);
	}

	/// <summary>
	/// RIGHT_FW climbs to -30, LEFT_FW falls to -150, RIGHT_BW falls back to -90, and any other
	/// state climbs back to -90 only from below.
	/// </summary>
	private void Update(){
		switch (angleRotation) {
		case AngleRotation.RIGHT_FW:
			if (angle < max_angle)
				angle += step;
			RotateBolide ();
			break;
		case AngleRotation.RIGHT_BW:
			if (angle > def_angle)
				angle -= step;
			RotateBolide ();
			break;
		case AngleRotation.LEFT_FW:
			if (angle > min_angle)
				angle -= step;
			RotateBolide ();
			break;
		default:
			if (angle < def_angle)
				angle += step;
			RotateBolide ();
			break;
		}
	}

	private void RotateBolide(){
		transform.eulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y, angle+90);
	}


}
