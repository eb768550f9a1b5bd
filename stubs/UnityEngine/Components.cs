// Stand-in for the Unity engine (not Unity's code): the components and values that the scripts use.
// Nothing is drawn or heard: the host's show prints the scene, and a sound prints its clip's name.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class Camera : Component {
		public float orthographicSize = 5;
		public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>(); } }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop, mute;
		public void Play () { }
		public void PlayOneShot (AudioClip clip) { if (!mute) Console.WriteLine("sound " + clip.name); }
	}

	public class Animator : Component {
		public string trigger;
		// the message each trigger's animation sends to its object when it ends
		public Dictionary<string, string> events = new Dictionary<string, string>();

		public void SetTrigger (string name) {
			trigger = name;
			string message;
			if (events.TryGetValue(name, out message)) {
				Engine.After(this, 0.5f, () => gameObject.SendMessage(message));
			}
		}

		public void ResetTrigger (string name) { }
	}
}
