// Stand-in for the Unity engine's objects (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): not the engine, just what the game's scripts call; Engine.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		string _name;
		internal bool destroyed;

		public string name {
			get { return this is Component c ? c.gameObject.name : _name; }
			set { if (this is Component c) c.gameObject.name = value; else _name = value; }
		}

		// As in the engine, a destroyed object compares equal to null.
		static bool Dead (Object o) { return (object)o == null || o.destroyed; }
		public static bool operator == (Object a, Object b) { return Dead (a) ? Dead (b) : !Dead (b) && ReferenceEquals (a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !Dead (o); }
		public override bool Equals (object o) { return ReferenceEquals (this, o); }
		public override int GetHashCode () { return base.GetHashCode (); }

		public static void Destroy (Object obj) { Engine.Kill (obj); }

		public static void DontDestroyOnLoad (Object target) {
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			if (g) g.kept = true;
		}

		public static Object FindObjectOfType (Type type) { return FindObjectsOfType (type).FirstOrDefault (); }

		public static Object[] FindObjectsOfType (Type type) {
			return Engine.Live ().SelectMany (g => g.components).Where (type.IsInstanceOfType).ToArray ();
		}

		public static Object Instantiate (Object original) {
			if (!(original is GameObject g))
				throw new ArgumentException ("The Object you want to instantiate is null.");
			GameObject copy = Engine.Clone (g);
			Engine.Wake (copy);
			return copy;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true, kept, asset;

		public Transform transform { get; }

		public GameObject () : this ("New Game Object") {}

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool IsAsset { get { return asset || transform.parent != null && transform.parent.gameObject.IsAsset; } }

		public void SetActive (bool value) {
			active = value;
			Engine.Wake (this);
		}

		public T AddComponent<T> () where T : Component {
			T c = (T)Activator.CreateInstance (typeof (T), true);
			c.gameObject = this;
			components.Add (c);
			Engine.Wake (this);
			return c;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		// The object itself first, then its active children depth first.
		public T[] GetComponentsInChildren<T> () {
			if (!activeInHierarchy) return new T[0];
			return components.OfType<T> ().Concat (transform.children.SelectMany (t => t.gameObject.GetComponentsInChildren<T> ())).ToArray ();
		}

		public static GameObject Find (string name) {
			return Engine.Live ().FirstOrDefault (g => g.name == name);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine) { Engine.Run (this, routine); }

		public void StartCoroutine (string methodName, object value = null) {
			if (Engine.Send (this, methodName, value) is IEnumerator routine)
				Engine.Run (this, routine);
			else
				Console.Error.WriteLine ("Coroutine '" + methodName + "' couldn't be started");
		}

		public void Invoke (string methodName, float time) { Engine.Run (this, Later (methodName, time)); }

		IEnumerator Later (string methodName, float time) {
			yield return new WaitForSeconds (time);
			Engine.Send (this, methodName);
		}
	}

	public enum Space { World, Self }

	public sealed class Transform : Component, IEnumerable {
		internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform> ();
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;

		// Setting the parent keeps the world position and rotation.
		public Transform parent {
			get { return _parent; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				_parent?.children.Remove (this);
				_parent = value;
				value?.children.Add (this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
			set { localPosition = _parent == null ? value : Quaternion.Inverse (_parent.rotation) * (value - _parent.position); }
		}

		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse (_parent.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value.x, value.y, value.z); }
		}

		public Vector3 right { get { return rotation * new Vector3 (1, 0, 0); } }
		public Vector3 up { get { return rotation * new Vector3 (0, 1, 0); } }

		public void Translate (Vector3 translation, Space relativeTo = Space.Self) {
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}

		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }
	}
}
