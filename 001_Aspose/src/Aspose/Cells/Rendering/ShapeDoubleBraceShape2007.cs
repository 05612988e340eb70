/*
 * Draws a pair of curly braces facing each other across the shape's box, each made of four
 * quarter-circle arcs. The arc radius comes from the first adjust value scaled by the smaller
 * side. The fill uses all eight arcs as one closed figure. The outline puts each brace in its own
 * open figure so nothing joins them, and text is drawn after both.
 */
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Drawing;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// 双大括号
	/// </summary>
	internal class ShapeDoubleBraceShape2007 : BaseShape
	{
		internal ShapeDoubleBraceShape2007(AbstractGraphics g, float x, float y,
			ShapeShape2007 shape)
			: base(g, x, y, shape)
		{
		}

		internal override void DrawShapeGraph()
		{
			float arcR = 0;
			// Position comes from the shape's X and Y rather than the render offsets.
			float x = _shape.X;
			float y = _shape.Y;
			float w = _shape.OriginalRect.Width;
			float h = _shape.OriginalRect.Height;
			RectangleF rect = new RectangleF(x, y, w, h);

			GarmenixPen penLine = UtilShape2007.GetPen(_shape.Line);

			if (_shape.Geometry != null)
			{
				if (_shape.Geometry.AdjustValues.Count > 0)
				{
					arcR = Convert.ToSingle(_shape.Geometry.AdjustValues[0]);
				}
				else
				{
					arcR = 8333f;
				}
			}
			else
			{
				arcR = 8333f;
			}
			// r is the arc radius: the adjust value (raw default 8333) times min(w, h), divided by
			// Proportion.
			float r = (arcR * (w > h ? h : w) / Proportion);

			if (!_shape.Fill.IsNoFill)
			{
				GraphicsPath path = new GraphicsPath();

				// The right brace is a top curl, then two arcs meeting at a tip on the right edge
				// at mid-height, then a bottom curl. The left brace repeats this mirrored, with
				// its tip on the left edge.
				path.AddArc(x + w - (3 * r), y, 2 * r, 2 * r, 270, 90);
				path.AddArc(x + w - r, y + h / 2 - 2 * r, 2 * r, 2 * r, 180, -90);
				path.AddArc(x + w - r, y + h / 2, 2 * r, 2 * r, 270, -90);
				path.AddArc(x + w - (3 * r), y + h - 2 * r, 2 * r, 2 * r, 0, 90);

				path.AddArc(x + r, y + h - 2 * r, 2 * r, 2 * r, 90, 90);
				path.AddArc(x - r, y + h / 2, 2 * r, 2 * r, 0, -90);
				path.AddArc(x - r, y + h / 2 - 2 * r, 2 * r, 2 * r, 90, -90);
				path.AddArc(x + r, y, 2 * r, 2 * r, 180, 90);

				path.CloseFigure();
				Brush brshBorder = UtilShape2007.GetFillBrush(_shape.Fill, path);
				_graphics.FillPath(brshBorder, path);
				brshBorder.Dispose();
				path.Dispose();

			}
			if (!_shape.Line.IsNoLine)
			{
				GraphicsPath path1 = new GraphicsPath();
				path1.StartFigure();
				path1.AddArc(x + w - (3 * r), y, 2 * r, 2 * r, 270, 90);
				path1.AddArc(x + w - r, y + h / 2 - 2 * r, 2 * r, 2 * r, 180, -90);
				path1.AddArc(x + w - r, y + h / 2, 2 * r, 2 * r, 270, -90);
				path1.AddArc(x + w - (3 * r), y + h - 2 * r, 2 * r, 2 * r, 0, 90);
				// Starting a new figure here stops the pen from joining the right brace's end to
				// the left brace's start.
				path1.StartFigure();
				path1.AddArc(x + r, y + h - 2 * r, 2 * r, 2 * r, 90, 90);
				path1.AddArc(x - r, y + h / 2, 2 * r, 2 * r, 0, -90);
				path1.AddArc(x - r, y + h / 2 - 2 * r, 2 * r, 2 * r, 90, -90);
				path1.AddArc(x + r, y, 2 * r, 2 * r, 180, 90);
				path1.StartFigure();
				_graphics.DrawPath(penLine, path1);
				path1.Dispose();
			}
			base.DrawText();
		}
	}
}
