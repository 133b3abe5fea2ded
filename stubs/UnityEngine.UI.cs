/*
 * Stand-in for Unity's UI components (UnityEngine.UI): a label's text and colour, and a button's
 * colours; the host clicks a button, there is no canvas to draw on.
 */
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
		public Color color = Color.black;
	}

	public class Button : MonoBehaviour
	{
		public ColorBlock colors = ColorBlock.defaultColorBlock;
	}

	public struct ColorBlock
	{
		public Color normalColor;

		public static ColorBlock defaultColorBlock {
			get {
				ColorBlock block = new ColorBlock ();
				block.normalColor = Color.white;
				return block;
			}
		}
	}
}
