/*
 * Path drawing contract exposing a fill style and collections for bounds, extent and clip, and
 * applying styles, paths, dashes and polygons to an IItemList3 target, plus setting font names.
 */
namespace DraneZo
{
	internal interface IPathBuilder5
	{
		INamedValue GetFillStyle();

		INamedNodeCollection GetBounds();

		INamedNodeCollection GetExtent();

		INamedNodeCollection GetClip();

		void ApplyStyle(INamedValue p0, KeyProvider p1);

		void DrawPath(IItemList3 p0, IBufferOperations p1);

		void SetDash(IItemList3 p0, double[] p1);

		void SetFontNames(string[] p0);

		void DrawPolygon(IItemList3 p0, IVector[] p1);
	}
}
