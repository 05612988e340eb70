/*
 * Builds the outline of a flowchart manual operation symbol, a trapezoid, and keeps its text
 * within the trapezoid's narrow edge. GenerateRoundedGraph chooses from the shape's LineDrawType
 * whether the top corners or the bottom corners are inset. DrawText passes the text rectangle
 * through GetInnerRect before the base drawing.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// Represent FlowchartManualOperation shape
	/// </summary>
	internal class FlowchartManualOperationShape2007 : BaseShape
	{
		internal FlowchartManualOperationShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape)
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

			PointF[] arcPoints = new PointF[4];
			// Values 1 and 4 inset the bottom corners by a fifth of the width, and 2 and 3 inset
			// the top corners. Any other value leaves all four points at the origin.
			switch (_shape.LineDrawType)
			{
				case 1:
				case 4:
					arcPoints[0] = new PointF(left, top);
					arcPoints[1] = new PointF(left + width, top);
					arcPoints[2] = new PointF(left + 0.8f * width, top + height);
					arcPoints[3] = new PointF(left + 0.2f * width, top + height);
					break;
				case 2:
				case 3:
					arcPoints[0] = new PointF(left + rectangle.Width * 0.2f, top);
					arcPoints[1] = new PointF(left + width * 0.8f, top);
					arcPoints[2] = new PointF(left + width, top + height);
					arcPoints[3] = new PointF(left, top + height);
					break;
			}
			GraphicsPath graph = new GraphicsPath();
			// AddPolygon closes the figure itself, so no CloseFigure call is needed here.
			graph.AddPolygon(arcPoints);
			return graph;
		}

		internal override void DrawText(RectangleF rectText)
		{
			rectText = GetInnerRect(rectText);
			base.DrawText(rectText);
		}

		private RectangleF GetInnerRect(RectangleF rectangle)
		{
			// The text area matches the narrow edge. For example, a width of 100 gives text
			// starting 20 in, with a width of 60.
			float left = rectangle.X + rectangle.Width / 5;
			float top = rectangle.Y;
			RectangleF rect = new RectangleF(left, top, 0.6f * rectangle.Width, rectangle.Height);
			return rect;
		}
	}
}
