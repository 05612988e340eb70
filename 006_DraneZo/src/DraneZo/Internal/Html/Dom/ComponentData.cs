/*
 * Extends ClipBounds with a width, a height and an array of integer values.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal sealed class ComponentData : ClipBounds
	{
		public int Width;
		public int Height;
		public int[] Values;
	}
}
