// Stand-in for Unity's UI (UnityEngine.UI): the components hold what the scripts set; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Color32 color = new Color32(255, 255, 255, 255);
	}

	public class Image : Component
	{
		public Sprite sprite;
		public Color32 color = new Color32(255, 255, 255, 255);
	}

	public class Slider : Component
	{
		public float value;
	}

	public class Toggle : Component
	{
		public bool isOn;
	}

	public class GridLayoutGroup : Component
	{
		public int constraintCount;
	}
}
