/*
 * Base for track checkpoints: on Start it resizes the box collider, and any trigger entry calls
 * the subclass's PointTrigered hook.
 */
using UnityEngine;
using System;

public abstract class BasePointTriger : MonoBehaviour 
{
	public event Action<BasePointTriger> OnPointTriggered = a => {};

	void Start()
	{
		InitCollider();
	}

	void OnTriggerEnter()
	{
		this.PointTrigered();
	}

	protected virtual void InitCollider()
	{
		(GetComponent<Collider>() as BoxCollider).size = new Vector3(.5f, 10f, 10f);
	}

	protected abstract void PointTrigered();
}
