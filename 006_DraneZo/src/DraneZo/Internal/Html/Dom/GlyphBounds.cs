/*
 * Holds edge coordinates and a position-plus-size rectangle as separate integers; nothing here
 * keeps the two sets in step.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal sealed class GlyphBounds
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;
		public int X;
		public int Y;
		public int Width;
		public int Height;
	}
}
