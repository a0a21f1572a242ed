/*
 * Drifts the object along its right axis at each physics step, with a vertical part that fades and
 * reverses to give a slow bobbing path.
 */
using UnityEngine;

public class Zeppelin : MonoBehaviour {

	public float Speed = 1f;
    public float Amplitude = .5f;
	public float DirectionChangedTime = 5f;

	float movedTime;
	Vector3 initialPos;
	float initialAmplitude;
	// Use this for initialization
	void Start () 
	{
		// The inspector values are divided by 100.
		Speed = Speed * 0.01f;
		Amplitude = Amplitude * 0.01f;
		this.initialPos = this.transform.position;
		this.initialAmplitude = Amplitude;
		this.movedTime = DirectionChangedTime;
	}
	
	void FixedUpdate () 
	{		
		// With DirectionChangedTime 5, movedTime starts at 5, so dt is 0 and the rise is full. At
		// 10 the rise is zero, movedTime resets to 0 and the sign flips. The rise then grows back
		// to full at 5.
		float time = Mathf.Abs(movedTime - DirectionChangedTime);
		float dt = time / DirectionChangedTime;

		this.transform.Translate(transform.right * Speed + transform.up * (Amplitude - Amplitude * dt), Space.World);

		movedTime += Time.fixedDeltaTime;
		
		if(movedTime >= DirectionChangedTime * 2f)
		{
			ChangeDicrection();
		}
	}

	void ChangeDicrection()
	{
		movedTime = 0f;

		Amplitude = -Amplitude;
	}

	void OnPhysicsRestoreComplete()
	{
		this.transform.position = this.initialPos;

		this.Amplitude = initialAmplitude;
		this.movedTime = DirectionChangedTime;
	}
}
