// Stand-in for Unity's UI package (UnityEngine.UI): the widgets' state only, nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Outline : Behaviour { }

	public class InputField : Behaviour
	{
		public string text = "";
	}
}
