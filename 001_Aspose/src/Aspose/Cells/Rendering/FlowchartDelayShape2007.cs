/*
 * Builds the outline of a flowchart delay symbol and narrows its text area to stay inside the
 * curve. The symbol is a rectangle with one side replaced by a half-ellipse. GenerateRoundedGraph
 * picks the curved side from the shape's LineDrawType. DrawText shrinks the given text rectangle
 * through GetInnerRect before handing it to the base drawing.
 */
using Aspose.Cells.Internal.Rendering;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// Represent FlowchartDelay shape
	/// </summary>
	internal class FlowchartDelayShape2007 : BaseShape
	{
		internal FlowchartDelayShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape)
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
			// Values 1 and 2 put the curve on the right and 3 and 4 put it on the left; any other
			// value adds no segments before the figure is closed.
			switch (_shape.LineDrawType)
			{
				case 1:
				case 2:

					graph.AddLine(left, top, left + 0.5f * width, top);
					// The sweep runs clockwise from the top (270 degrees) through the right edge
					// to the bottom, so the arc is the right half of an ellipse filling the whole
					// rectangle.
					graph.AddArc(left, top, width, height, 270, 180);
					graph.AddLine(left + width / 2, top + height, left, top + height);
					graph.AddLine(left, top + height, left, top);

					break;
				case 3:
				case 4:
					graph.AddArc(left, top, width, height, 90, 180);
					graph.AddLine(left + width / 2, top, left + width, top);
					graph.AddLine(left + width, top, left + width, top + height);
					graph.AddLine(left + width, top + height, left + width / 2, top + height);
					break;
			}
			graph.CloseFigure();
			return graph;
		}

		internal override void DrawText(RectangleF rectText)
		{
			rectText = GetInnerRect(rectText);
			base.DrawText(rectText);
		}

		private RectangleF GetInnerRect(RectangleF rectangle)
		{
			RectangleF innerRectOfEllipse = ShapeHelperShape2007.GetInnerRectOfEllipse(rectangle);
			float offsetW = innerRectOfEllipse.X - rectangle.X;
			float offsetH = innerRectOfEllipse.Y - rectangle.Y;

			// Only the right side loses offsetW, while the top and bottom each lose offsetH. For
			// example, a 100x50 box whose inner ellipse rectangle starts 10 right and 5 down gives
			// (x, y+5, 90, 40).
			float left = rectangle.X;
			float top = rectangle.Y + offsetH;

			RectangleF rect = new RectangleF(left, top, rectangle.Width - offsetW, rectangle.Height - 2 * offsetH);
			return rect;
		}
	}
}
