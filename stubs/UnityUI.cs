// Stand-in for Unity's UI package (UnityEngine.UI): what the game reads and writes of its texts and
// images. Nothing is drawn. This is not Unity's code.
namespace UnityEngine.UI {
	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
	}

	public class Text : Graphic {
		public string text;
	}

	public class Image : Graphic { }
}
