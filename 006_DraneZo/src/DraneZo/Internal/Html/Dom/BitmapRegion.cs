/*
 * Mutable holder for a rectangle within a bitmap, with separate stride and offset fields.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal sealed class BitmapRegion
	{
		public int X;
		public int Y;
		public int Width;
		public int Height;
		public int Stride;
		public int Offset;
	}
}
