// Stand-in for Unity's UI (UnityEngine.UI): the text and the slider that the game writes and reads.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Slider : Component
	{
		public float value;
	}
}
