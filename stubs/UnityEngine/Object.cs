// Stand-in for the Unity engine (not Unity's code): objects, components and behaviours.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		// a destroyed object equals null, as in the engine
		public static bool operator == (Object a, Object b) {
			if ((object)a == null || (object)b == null) {
				return ((object)a == null || a.destroyed) && ((object)b == null || b.destroyed);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return this == o as Object; }
		public override int GetHashCode () { return base.GetHashCode(); }

		public static Object Instantiate (Object original) {
			GameObject o = (GameObject)original;
			// The copy always starts active, while Unity gives it the original's active state.
			GameObject copy = new GameObject(o.name + "(Clone)");
			copy.tag = o.tag;
			copy.components = o.components.Select(c => c.Copy(copy)).ToList();
			copy.transform = copy.GetComponent<Transform>();
			return copy;
		}

		/// <summary>
		/// Destruction happens at once here, unlike Unity, which delays it until after the current
		/// Update loop.
		/// </summary>
		public static void Destroy (Object o) {
			GameObject g = (GameObject)o;
			g.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList().ForEach(b => b.Call("OnDestroy"));
			g.destroyed = true;
			g.components.ForEach(c => c.destroyed = true);
			Engine.objects.Remove(g);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		public List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public void SetActive (bool value) { activeSelf = value; }

		/// <summary>
		/// A message that no behaviour handles passes silently here, while Unity's SendMessage
		/// reports an error for it by default.
		/// </summary>
		public void SendMessage (string method) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) {
				b.Call(method);
			}
		}

		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.objects.Where(o => o.activeSelf && o.tag == tag).ToArray(); }
		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public new string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }

		internal Component Copy (GameObject owner) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Transform : Component {
		public Vector3 position;
	}

	public class MonoBehaviour : Component {
		public bool enabled = true;
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine) { Engine.Step(this, routine); }
		public void InvokeRepeating (string method, float time, float repeatRate) { Engine.After(this, time, () => Call(method), method, repeatRate); }
		public void CancelInvoke (string method) { Engine.Cancel(this, method); }

		internal object Call (string method) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m == null ? null : m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
