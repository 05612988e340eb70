/*
 * Draws a cube-style 3D box from the shape's stored rectangle. A cut depth taken from the first
 * adjust value splits the box into three faces. Each face is filled with a differently shaded
 * brush from UtilShape2007 and then outlined with the line pen. Text goes in the front rectangle
 * and is mirrored horizontally when exactly one flip flag is set. A static helper computes
 * connection points for the same geometry from a rectangle and its shape adjust values.
 */
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Drawing;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	internal class ShapeCubeShape2007 : BaseShape
	{
		internal ShapeCubeShape2007(AbstractGraphics g, float x, float y,
			ShapeShape2007 shape)
			: base(g, x, y, shape)
		{
		}
		internal override void DrawShapeGraph()
		{
			// Drawing starts at the render offsets rather than the shape's own position, and the
			// size comes from OriginalRect.
			float x = _offsetX;
			float y = _offsetY;
			float w = _shape.OriginalRect.Width;
			float h = _shape.OriginalRect.Height;
			RectangleF rect = new RectangleF(x, y, w, h);

			GraphicsState status = _graphics.Save();

			_graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

			// cutR is the depth of the slanted faces: min(w, h) times the first adjust value over
			// Proportion, or a quarter of min(w, h) when there is no geometry or no adjust value.
			// Example: w 100 and h 60 with no geometry give cutR 15.
			float cutR = 0;
			float minLen = Math.Min(w, h);
			if (_shape.Geometry != null)
			{
				if (_shape.Geometry.AdjustValues.Count > 0)
				{
					cutR = minLen * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion;
				}
				else
				{
					cutR = minLen * 0.25F;
				}
			}
			else
			{
				cutR = minLen * 0.25F;
			}
			PointF[] pts = new PointF[7];
			RectangleF rText = new RectangleF();
			GraphicsPath pathFront = new GraphicsPath();
			GraphicsPath pathRight = new GraphicsPath();
			GraphicsPath pathTop = new GraphicsPath();

			// Seven outline points, starting at the left edge. With the example values and offsets
			// omitted they are (0,15), (15,0), (100,0), (85,15), (100,45), (85,60), (0,60).
			pts[0] = new PointF(_offsetX, cutR + _offsetY);
			pts[1] = new PointF(cutR + _offsetX, _offsetY);
			pts[2] = new PointF(rect.Width + _offsetX, _offsetY);
			pts[3] = new PointF(rect.Width - cutR + _offsetX, cutR + _offsetY);
			pts[4] = new PointF(rect.Width + _offsetX, rect.Height - cutR + _offsetY);
			pts[5] = new PointF(rect.Width - cutR + _offsetX, rect.Height + _offsetY);
			pts[6] = new PointF(_offsetX, rect.Height + _offsetY);

			// Going by its points, pathFront is the top parallelogram, pathRight is the front
			// rectangle and pathTop is the right-hand side face, whatever their names suggest.
			pathFront.AddLine(pts[0], pts[1]);
			pathFront.AddLine(pts[1], pts[2]);
			pathFront.AddLine(pts[2], pts[3]);
			pathFront.AddLine(pts[3], pts[0]);
			pathFront.CloseFigure();

			pathRight.AddLine(pts[0], pts[3]);
			pathRight.AddLine(pts[3], pts[5]);
			pathRight.AddLine(pts[5], pts[6]);
			pathRight.AddLine(pts[6], pts[0]);
			pathRight.CloseFigure();


			pathTop.AddLine(pts[3], pts[2]);
			pathTop.AddLine(pts[2], pts[4]);
			pathTop.AddLine(pts[4], pts[5]);
			pathTop.AddLine(pts[5], pts[3]);
			pathTop.CloseFigure();

			// The text area is the front rectangle, from pts[0] extending w − cutR across and h −
			// cutR down.
			rText = new RectangleF(pts[0].X, pts[0].Y, rect.Width - cutR, rect.Height - cutR);
			GraphicsPath pathFill = new GraphicsPath();
			pathFill.AddRectangle(rect);
			Brush b = UtilShape2007.GetShadowFillBrush(_shape.Fill, pathFill, 1f, 20f);
			Brush bFrontFill = UtilShape2007.GetFillBrush(_shape.Fill, pathFill);
			Brush bSideFill = UtilShape2007.GetShadowFillBrush(_shape.Fill, pathFill, 0.8f, 0f);
			// A zero cutR leaves no side faces, so the whole rectangle gets the plain fill brush
			// instead of three shaded paths.
			if (!_shape.Fill.IsNoFill)
			{
				if (cutR == 0)
				{
					_graphics.FillRectangle(bFrontFill, rect);
				}
				else
				{
					_graphics.FillPath(b, pathFront);
					_graphics.FillPath(bFrontFill, pathRight);
					_graphics.FillPath(bSideFill, pathTop);
				}
			}
			GarmenixPen penLine = UtilShape2007.GetPen(_shape.Line);
			if (!_shape.Line.IsNoLine)
			{
				if (cutR == 0)
				{
					_graphics.DrawRectangle(penLine, (int)x, (int)y, (int)w, (int)h);
				}
				_graphics.DrawPath(penLine, pathFront);
				_graphics.DrawPath(penLine, pathRight);
				_graphics.DrawPath(penLine, pathTop);
			}
			// Restoring and then saving again drops the anti-aliasing setting before the text is
			// drawn, while keeping a state to undo the mirror transform below.
			_graphics.Restore(status); status = _graphics.Save();

			// When exactly one flip flag is set, the text is mirrored around the text rectangle's
			// centre, because the matrix maps each x to 2·centerX − x. With centerX 50, an x of 30
			// lands at 70.
			if ((!_shape.IsHorizonalFlipped && _shape.IsVerticalFlipped) ||
				(_shape.IsHorizonalFlipped && !_shape.IsVerticalFlipped))
			{
				float centerX = rText.X + (rText.Width / 2);
				float centerY = rText.Y + (rText.Height / 2);
				Matrix mtx = new Matrix(-1f, 0, 0, 1f, centerX * 2, 0);
				_graphics.MultiplyTransform(mtx);
			}
			DrawText(rText);
			_graphics.Restore(status);
		}

		/// <summary>
		/// Here cutR is min(w, h) times ShapeAdjustValues[0].Value, used directly as a fraction,
		/// with a default of 0.24. Each point is the midpoint of a face edge. Example 100×60 with
		/// the default: cutR 14.4, pts[0] (x+57.2, y), pts[1] (x+42.8, y+14.4), pts[2] (x, y+37.2),
		/// pts[3] (x+42.8, bottom), pts[4] (right−14.4, y+37.2), pts[5] (right, y+22.8).
		/// </summary>
		internal static PointF[] GetConnectionPoints(RectangleF r, Aspose.Cells.Drawing.Geometry geometry)
		{
			float x = r.X;
			float y = r.Y;
			float right = r.X + r.Width;
			float bottom = r.Y + r.Height;
			float cx = x + r.Width / 2;
			float cy = y + r.Height / 2;
			float width = r.Width;
			float height = r.Height;

			float cutR = Math.Min(width, height) * 0.24f;
			if (geometry != null && geometry.ShapeAdjustValues.Count > 0)
				cutR = (float)(Math.Min(width, height) * geometry.ShapeAdjustValues[0].Value);

			PointF[] pts = new PointF[6];
			pts[0] = new PointF(right - (width - cutR) / 2, y);
			pts[1] = new PointF(x + (width - cutR) / 2, y + cutR);
			pts[2] = new PointF(x, bottom - (height - cutR) / 2);
			pts[3] = new PointF(x + (width - cutR) / 2, bottom);
			pts[4] = new PointF(right - cutR, pts[2].Y);
			pts[5] = new PointF(right, y + (height - cutR) / 2);

			return pts;
		}
	}
}
