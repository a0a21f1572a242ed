// Stand-in for the Unity engine's components and assets that the game's scripts use: not the engine.
// There is no renderer, mixer or animator here: they keep the state that the scripts set and read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class AudioClip : Object {}
	public class Sprite : Object {}
	public class Font : Object {}
	public class Camera : Behaviour {}
	public class AudioListener : Behaviour {}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = clip != null; }
		public void Stop () { isPlaying = false; }
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) { bools[name] = value; }
		public bool GetBool (string name) { return bools.TryGetValue (name, out bool b) && b; }
	}

	public class AnimationClip : Object {
		public float length;
	}

	public class AnimationState {
		public float time, length, speed = 1;

		public float normalizedTime {
			get { return length == 0 ? 0 : time / length; }
			set { time = value * length; }
		}
	}

	public class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		string playing;

		public AnimationState this[string name] { get { return states.GetValueOrDefault (name); } }

		// The first clip added is the default one.
		public void AddClip (AnimationClip clip, string newName) { states[newName] = new AnimationState { length = clip.length }; }

		public bool Play () { return Play (states.Keys.FirstOrDefault ()); }

		public bool Play (string name) {
			if (name == null || !states.ContainsKey (name)) {
				Debug.LogWarning ("The animation state " + name + " could not be played because it couldn't be found!");
				return false;
			}
			playing = name;
			return true;
		}

		public bool IsPlaying (string name) { return playing == name; }
	}

	public class Collider : Component {}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3 (1, 1, 1);
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Object {
		public int width { get; }
		public int height { get; }

		public Texture2D (int width, int height, TextureFormat format, bool mipChain) {
			this.width = width;
			this.height = height;
		}

		public void ReadPixels (Rect source, int destX, int destY) {}
		public void Apply () {}
	}
}

namespace UnityEngine.UI {

	public class Toggle : Behaviour {
		public bool isOn;
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}
}
