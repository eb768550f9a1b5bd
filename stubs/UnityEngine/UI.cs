// Stand-in for Unity's UI (not Unity's code): the members that the scripts and the host use.
namespace UnityEngine.UI {

	public class Image : Component {
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Text : Component {
		public string text = "";
	}

	public class Button : Component {
		public bool interactable = true;
		public System.Action onClick;
	}
}
