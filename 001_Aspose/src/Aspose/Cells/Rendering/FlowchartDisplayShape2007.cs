/*
 * Builds the outline of a flowchart display symbol, which has a pointed end, a half-ellipse end
 * and straight top and bottom edges. GenerateRoundedGraph picks the orientation from the shape's
 * LineDrawType. DrawText narrows the text rectangle to the straight middle through GetInnerRect
 * before the base drawing.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// Represent FlowchartDisplay shape
	/// </summary>
	internal class FlowchartDisplayShape2007 : BaseShape
	{
		internal FlowchartDisplayShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape)
		{
		}

		/// <summary>
		/// Generate the graph path of Shape.
		/// </summary>
		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			float left = rectangle.X;
			float top = rectangle.Y;
			float width = rectangle.Width;
			float height = rectangle.Height;

			GraphicsPath graph = new GraphicsPath();
			// Values 1 and 2 put the curve on the right and the point on the left, and 3 and 4
			// mirror this; any other value adds no segments.
			switch (_shape.LineDrawType)
			{
				case 1:
				case 2:
					
					// The ellipse spans the right third of the box. Its right half, swept
					// clockwise from the top, meets the straight edges at five sixths of the
					// width.
					graph.AddArc(left + 2 * width / 3, top, width / 3, height, 270, 180);
					graph.AddLine(left + 5 * width / 6, top + height, left + width / 6, top + height);
					graph.AddLine(left + width / 6, top + height, left, top + height / 2);
					graph.AddLine(left, top + height / 2, left + width / 6, top);
					graph.AddLine(left + width / 6, top, left + 5 * width / 6, top);
					break;
				case 3:
				case 4:
					graph.AddArc(left, top, width / 3, height, 90, 180);
					graph.AddLine(left + width / 6, top, left + 5 * width / 6, top);
					graph.AddLine(left + 5 * width / 6, top, left + width, top + height / 2);
					graph.AddLine(left + width, top + height / 2, left + 5 * width / 6, top + height);
					graph.AddLine(left + 5 * width / 6, top + height, left + width / 6, top + height);
					break;
			}
			graph.CloseFigure();
			return graph;
		}

		internal override void DrawText(RectangleF rectText)
		{
			rectText = this.GetInnerRect(rectText);
			base.DrawText(rectText);
		}

		private RectangleF GetInnerRect(RectangleF rectangle)
		{
			// A sixth is trimmed from each side, matching where the point and the curve begin. For
			// example, a width of 120 gives text starting 20 in, with a width of 80.
			float offsetW = rectangle.Width / 6;

			float left = rectangle.X + offsetW;
			float top = rectangle.Y;

			RectangleF rect = new RectangleF(left, top, 2 * rectangle.Width / 3, rectangle.Height);
			return rect;
		}
	}
}
