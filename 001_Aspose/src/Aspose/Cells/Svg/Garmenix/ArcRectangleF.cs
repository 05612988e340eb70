/*
 * Holds a rectangle's origin and size as public fields, plus a curve array and three flags,
 * isRender, isCutStart and isCutEnd, that start false.
 */
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Svg.Garmenix
{
	internal class ArcRectangleF
	{
		internal float X;
		internal float Y;
		internal float width;
		internal float height;
		internal float[] curve;
		internal bool isRender = false;

		internal bool isCutStart = false;
		internal bool isCutEnd = false;

		public ArcRectangleF(float x, float y, float rWidth, float rHeight)
		{
			this.X = x;
			this.Y = y;
			this.width = rWidth;
			this.height = rHeight;

		}
	}
}
