/*
 * Draws a pair of square brackets with rounded corners at the left and right of the box. Each
 * corner is a quarter circle whose radius is a fraction of the box height. The fill closes all
 * four corner arcs into a rounded rectangle, while the outline splits them into two open figures,
 * one per bracket. Drawing runs inside a saved graphics state with anti-aliasing, which is
 * restored after the text.
 */
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Drawing;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// 双中括号。
	/// </summary>
	internal class ShapeDoubleBracketShape2007 : BaseShape
	{

		internal ShapeDoubleBracketShape2007(AbstractGraphics g, float x, float y,
			ShapeShape2007 shape)
			: base(g, x, y, shape)
		{
		}


		internal override void DrawShapeGraph()
		{
			GraphicsState status;
			status = _graphics.Save();

			_graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

			GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);

			if (!_shape.Fill.IsNoFill)
			{
				RectangleF rect = new RectangleF(_offsetX, _offsetY, _shape.OriginalRect.Width, _shape.OriginalRect.Height);
				GraphicsPath path = new GraphicsPath();
				PointF[] ps = new PointF[4];
				float arcR;
				// fArcR is the corner radius: the height times the first adjust value over
				// Proportion, or 0.24 of the height by default. Only the height is used, not the
				// smaller side.
				float fArcR = 0;
				if (_shape.Geometry != null)
				{
					if ( _shape.Geometry.AdjustValues.Count > 0)
					{
						fArcR = _shape.OriginalRect.Height * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion;
					}
					else
					{

						fArcR = _shape.OriginalRect.Height * 0.24f;
					}


				}
				else
				{

					fArcR = _shape.OriginalRect.Height * 0.24f;
				}

				// A zero or negative radius gives two straight vertical lines at the left and
				// right edges, in separate figures.
				if (fArcR <= 0)
				{

					ps[0] = new PointF(_offsetX, _offsetY);
					ps[1] = new PointF(_offsetX, _shape.OriginalRect.Height + _offsetY);
					ps[2] = new PointF(_shape.OriginalRect.Width + _offsetX, _offsetY);
					ps[3] = new PointF(_shape.OriginalRect.Width + _offsetX, _shape.OriginalRect.Height + _offsetY);

                    path.AddLine(ps[0], ps[1]);
					path.StartFigure();
					path.AddLine(ps[2], ps[3]);
				}
				else
				{
					// arcR is the diameter, i.e. the size of each corner's bounding square.
					// Corners go clockwise from top-right, each a 90° sweep, and AddArc links
					// consecutive arcs with straight edges. Example: a height of 100 with the
					// default gives radius 24 and 48×48 arc squares.
					arcR = fArcR * 2f;
					SizeF size = new SizeF(arcR, arcR);
					PointF point = new PointF(_offsetX, _offsetY);
					RectangleF rArc = new RectangleF(point, size);
					rArc.X = _shape.OriginalRect.Width - arcR + _offsetX;
					path.AddArc(rArc, 270, 90);
					rArc.Y = _shape.OriginalRect.Height - arcR + _offsetY;
					path.AddArc(rArc, 0, 90);
					rArc.X = _offsetX;
					path.AddArc(rArc, 90, 90);
					rArc.Y = _offsetY;
					path.AddArc(rArc, 180, 90);

					path.CloseFigure();
				}
				Brush brush;

				brush = UtilShape2007.GetFillBrush(_shape.Fill, path);
				_graphics.FillPath(brush, path);
			}

			if (!_shape.Line.IsNoLine)
			{
				GraphicsPath path = new GraphicsPath();
				PointF[] ps = new PointF[4];
				float fArcR;
				float arcR;
				// Uses the same radius rule as the fill, so the outline and fill line up.
				if (_shape.Geometry != null && _shape.Geometry.AdjustValues.Count > 0)
				{
					fArcR = _shape.OriginalRect.Height * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion;

				}
				else
				{
					fArcR = _shape.OriginalRect.Height * 0.24f;
				}
				if (fArcR <= 0)
				{
					ps[0] = new PointF(_offsetX, _offsetY);
					ps[1] = new PointF(_offsetX, _shape.OriginalRect.Height + _offsetY);
					ps[2] = new PointF(_shape.OriginalRect.Width + _offsetX, _offsetY);
					ps[3] = new PointF(_shape.OriginalRect.Width + _offsetX, _shape.OriginalRect.Height + _offsetY);


                    path.AddLine(ps[0], ps[1]);
					path.StartFigure();
					path.AddLine(ps[2], ps[3]);

				}
				else
				{
					arcR = fArcR * 2f;
					SizeF size = new SizeF(arcR, arcR);
					PointF point = new PointF(_offsetX, _offsetY);
					RectangleF rArc = new RectangleF(point, size);
					rArc.X = _shape.OriginalRect.Width - arcR + _offsetX;
					path.AddArc(rArc, 270, 90);
					rArc.Y = _shape.OriginalRect.Height - arcR + _offsetY;
					path.AddArc(rArc, 0, 90);

					// New figures separate the right bracket (top-right and bottom-right arcs)
					// from the left one, so no line is drawn across the top or bottom.
					path.StartFigure();
					rArc.X = _offsetX;
					path.AddArc(rArc, 90, 90);
					rArc.Y = _offsetY;
					path.AddArc(rArc, 180, 90);

					path.StartFigure();
				}
				_graphics.DrawPath(pen, path);
			}

			// Text is drawn before the restore, so it still uses the anti-aliasing set above.
			base.DrawText();
			_graphics.Restore(status);
		}
	}
}
