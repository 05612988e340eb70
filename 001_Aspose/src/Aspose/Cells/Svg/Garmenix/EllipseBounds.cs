/*
 * Holds an ellipse's left and bottom position and its width and height as public fields, all four
 * set by the constructor.
 */
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Svg.Garmenix
{
	internal class EllipseBounds
	{
		internal float Left = 0;
		internal float Bottom = 0;
		internal float Width = 0;
		internal float Height = 0;

		public EllipseBounds(float left, float bottom, float width, float height)
		{
			this.Left = left;
			this.Bottom = bottom;
			this.Width = width;
			this.Height = height;
		}
	}
}
