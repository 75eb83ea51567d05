// Stand-in for Unity's UI components, not the engine's: only the members that src/ calls.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
		public Color color;
	}

	public class Button : Component
	{
		public bool interactable = true;
	}

	public class Slider : Component { }
}
