/*
 * Builds GDI+ outlines and places text for three arrow-like shapes: a bent arrow, a bent-up arrow
 * and a chevron, each a BaseShape subclass. GenerateRoundedGraph scales adjust values by the
 * shorter side of the given rectangle, falls back to fixed defaults when the geometry or enough
 * adjust values are missing, and picks one of four mirrored layouts from LineDrawType. The
 * DrawText overrides position the shape's text. The static GetConnectionPoints methods compute
 * connector anchors from the rectangle and adjust values alone, so they always describe the
 * unmirrored layout. The bent-up arrow's DrawText uses a rectangle that GenerateRoundedGraph
 * rewrites, so the outline must be generated first.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;


namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// Draws an arrow whose vertical leg bends through a rounded corner into a horizontal shaft
	/// ending in a triangular head. The outline, the text transform and the connection points all
	/// derive from the same four lengths.
	/// </summary>
	class ShapeBentArrowShape2007 : BaseShape
	{
		internal ShapeBentArrowShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
			: base(g, x, y, shape)
		{
		}

		/// <summary>
		/// Traces one figure: the outer arc, the shaft's top edge, the head's three sides, the
		/// shaft's bottom edge, the inner arc, then the foot of the leg. CloseFigure joins the foot
		/// back to the outer arc's start. Case 1 is the base layout. Case 2 mirrors it top to
		/// bottom, case 4 left to right and case 3 both, so a change to one case usually needs
		/// matching changes in the other three.
		/// </summary>
		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			float x = rectangle.X;
			float y = rectangle.Y;
			float width = rectangle.Width;
			float height = rectangle.Height;
			float width1 = 0;
			float height0 = 0;
			float height1 = 0;
			float height2 = 0;
			// Every length scales from the shorter side, so a wide, flat rectangle keeps the bend
			// and head in proportion to its height.
			float min = Math.Min(width, height);
			if (_shape.Geometry != null)
			{
				if (_shape.Geometry.AdjustValues.Count > 3)
				{
					// Indices 0 to 3 are read once AdjustValues holds at least four
					// entries. Index 0 is the shaft thickness, 1 the head half-height, 2 the head
					// length and 3 the outer bend radius, all scaled by the shorter side.
					width1 = min * (Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / (Proportion));
					height0 = min * Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / (Proportion);
					height1 = min * Convert.ToSingle(_shape.Geometry.AdjustValues[2]) / (Proportion);
					height2 = min * Convert.ToSingle(_shape.Geometry.AdjustValues[3]) / (Proportion);
				}
				else
				{
					// With fewer than four adjust values all four defaults are used, never a mix
					// of given and default values.
					width1 = min * (23830f / (Proportion));
					height0 = min * (25000f / (Proportion));
					height1 = min * (25000f / (Proportion));
					height2 = min * (43750f / (Proportion));
				}
			}
			else
			{
				width1 = min * (23830f / (Proportion));
				height0 = min * (25000f / (Proportion));
				height1 = min * (25000f / (Proportion));
				height2 = min * (43750f / (Proportion));
			}
			// Zero lengths become 0.1 so the arcs below, which are sized from these values, never
			// get a zero-sized bounding square.
			width1 = width1 == 0 ? 0.1f : width1;
			height0 = height0 == 0 ? 0.1f : height0;
			height1 = height1 == 0 ? 0.1f : height1;
			height2 = height2 == 0 ? 0.1f : height2;

			float b = width1;
			float c = height2;
			float d = height1;
			float f = height0;
			// g is the outer bend radius and h the inner one, the outer radius less the shaft
			// thickness, kept positive because it sizes the inner arc. i is the gap from the
			// head's top to the shaft's top, which centers the shaft on the head: with f = 25 and
			// b = 23.83, i = 25 − 11.915 = 13.085.
			float g = c;
			float h = Math.Abs(c - b);
			h = h == 0 ? 0.1f : h;
			float i = f - b / 2;
			GraphicsPath _graphicsPath = new GraphicsPath();
			switch (_shape.LineDrawType)
			{
				case 1:
					// The outer arc runs from the left side (180°) up to the top (270°), inside a
					// square of side 2g whose top lies on the shaft's top edge.
					_graphicsPath.AddArc(x, y + i, 2 * g, 2 * g, 180, 90);
					_graphicsPath.AddLine(x + c, y + i, x + (width - d), y + i);
					_graphicsPath.AddLine(x + (width - d), y + i, x + (width - d), y);
					_graphicsPath.AddLine(x + (width - d), y, x + width, y + f);
					_graphicsPath.AddLine(x + width, y + f, x + (width - d), y + 2 * f);
					// 2f − i equals f + b/2, so this segment is the shaft's bottom edge, one shaft
					// thickness below its top edge.
					_graphicsPath.AddLine(x + (width - d), y + f + b / 2, x + c, y + 2 * f - i);
					// Sweeping −90° from 270° draws the inner corner back toward the leg, ending
					// at x + b, the leg's right side.
					_graphicsPath.AddArc(x + b, y + f + b / 2, 2 * h, 2 * h, 270, -90);
					_graphicsPath.AddLine(x + b, y + height, x, y + height);
					break;
				case 2:
					// Same trace measured up from the bottom edge: the shaft sits i above the
					// bottom, the leg rises to the top, and the arc sweeps change sign.
					_graphicsPath.AddArc(x, y + height - i - 2 * g, 2 * g, 2 * g, 180, -90);
					_graphicsPath.AddLine(x + c, y + height - i, x + (width - d), y + height - i);
					_graphicsPath.AddLine(x + (width - d), y + height - i, x + (width - d), y + height);
					_graphicsPath.AddLine(x + (width - d), y + height, x + width, y + height - f);
					_graphicsPath.AddLine(x + width, y + height - f, x + (width - d), y + height - 2 * f);
					_graphicsPath.AddLine(x + (width - d), y + height - width1 - i, x + c, y + height - width1 - i);
					_graphicsPath.AddArc(x + b, y + height - width1 - i - 2 * h, 2 * h, 2 * h, 90, 90);
					_graphicsPath.AddLine(x + b, y, x, y);
					break;
				case 3:
					// Both axes mirrored: the arc starts at the right side (0°), the head points
					// left toward x and the leg rises on the right.
					_graphicsPath.AddArc(x + width - 2 * g, y + height - i - 2 * g, 2 * g, 2 * g, 0, 90);
					_graphicsPath.AddLine(x + width - c, y + height - i, x + d, y + height - i);
					_graphicsPath.AddLine(x + d, y + height - i, x + d, y + height);
					_graphicsPath.AddLine(x + d, y + height, x, y + height - f);
					_graphicsPath.AddLine(x, y + height - f, x + d, y + height - 2 * f);
					_graphicsPath.AddLine(x + d, y + height - width1 - i, x + width - c, y + height - width1 - i);
					_graphicsPath.AddArc(x + width - b - 2 * h, y + height - width1 - i - 2 * h, 2 * h, 2 * h, 90, -90);
					_graphicsPath.AddLine(x + width - b, y, x + width, y);
					break;
				case 4:
					// Left-right mirror of case 1: the head points left and the leg descends on
					// the right from the shaft to the bottom edge.
					_graphicsPath.AddArc(x + width - 2 * g, y + i, 2 * g, 2 * g, 0, -90);
					_graphicsPath.AddLine(x + width - c, y + i, x + d, y + i);
					_graphicsPath.AddLine(x + d, y + i, x + d, y);
					_graphicsPath.AddLine(x + d, y, x, y + f);
					_graphicsPath.AddLine(x, y + f, x + d, y + 2 * f);
					_graphicsPath.AddLine(x + d, y + width1 + i, x + width - c, y + width1 + i);
					_graphicsPath.AddArc(x + width - b - 2 * h, y + width1 + i, 2 * h, 2 * h, 270, 90);
					_graphicsPath.AddLine(x + width - b, y + height, x + width, y + height);
					break;
			}
			_graphicsPath.CloseFigure();
			return _graphicsPath;
		}

		/// <summary>
		/// Draws the text in OriginalRect under a temporary transform built about the shape's
		/// center. It then restores the saved graphics state so the transform does not carry into
		/// later drawing.
		/// </summary>
		internal override void DrawText()
		{
			if (string.IsNullOrEmpty(_shape.Text) || _shape.Graphics == null)
				return;
			GraphicsState gs = _shape.Graphics.Save();
			_shape.Graphics.RestoreRootTransorm();
			Matrix matrix = new Matrix();
			float rX, rY;
			// When both IsRotation45_135 and IsExportShapeByRender are set, the center is taken
			// with X and Y swapped. The extra translation further down shifts by the half-size
			// difference that this swap brings.
			if (_shape.IsRotation45_135)
			{
				if (_shape.IsExportShapeByRender)
				{
					rX = _shape.Y + _shape.Height / 2;
					rY = _shape.X + _shape.Width / 2;

				}
				else
				{
					rX = _shape.X + _shape.Width / 2;
					rY = _shape.Y + _shape.Height / 2;
				}
			}
			else
			{
				rX = _shape.X + _shape.Width / 2;
				rY = _shape.Y + _shape.Height / 2;
			}

			switch (_shape.LineDrawType)
			{
				case 1:
					break;
				case 2:
					// (-1, 0, 0, -1, 2rX, 2rY) maps each point p to 2r − p, a half turn about the
					// center. With X=10, Y=20, Width=100 and Height=40 the center is (60, 40), and
					// the origin maps to (120, 80).
					matrix = new Matrix(-1, 0, 0, -1, UtilDrawing.ToPointNetNoChange(rX * 2), UtilDrawing.ToPointNetNoChange(rY * 2));
					break;
				case 3:
					matrix = new Matrix(-1, 0, 0, -1, UtilDrawing.ToPointNetNoChange(rX * 2), UtilDrawing.ToPointNetNoChange(rY * 2));
					break;
				case 4:
					break;
			}
			// RotateAt and Translate use Matrix's default prepend order, so in point mapping the
			// translation applies first, then the rotation, then the half turn.
			matrix.RotateAt((float)_shape.Rotation, new PointF(UtilDrawing.ToPointNetNoChange(rX), UtilDrawing.ToPointNetNoChange(rY)));
			if (_shape.IsRotation45_135)
			{
				if (_shape.IsExportShapeByRender)
				{
					matrix.Translate(UtilDrawing.ToPointNetNoChange(_shape.Height / 2 - _shape.Width / 2), UtilDrawing.ToPointNetNoChange(_shape.Width / 2 - _shape.Height / 2));
				}
			}
			// MultiplyTransform also prepends, so this matrix applies before the root transform
			// restored above.
			_shape.Graphics.MultiplyTransform(matrix);
			DrawText(_shape.OriginalRect);
			_shape.Graphics.Restore(gs);
		}

		/// <summary>
		/// Returns four anchors: the head's top corner, the head's bottom corner, the middle of the
		/// leg's foot and the tip. Defaults are fractions of 100000, while given adjust values are
		/// multiplied by the shorter side as they stand. With r = (0, 0, 200, 100) and the
		/// defaults, min = 100, giving (175, 0), (175, 50), (11.915, 100) and (200, 25).
		/// </summary>
		internal static PointF[] GetConnectionPoints(RectangleF r, Geometry geometry)
		{
			float recX = r.X;
			float recY = r.Y;
			float recRight = r.X + r.Width;
			float recBottom = r.Y + r.Height;
			float recCenterX = recX + (r.Width / 2);
			float recCenterY = recY + (r.Height / 2);
			float width = r.Width;
			float height = r.Height;
			float min = Math.Min(width, height);
			float width1 = (min * 23830) / 100000;
			float height0 = (min * 25000f) / 100000;
			float height1 = (min * 25000) / 100000;
			float height2 = (min * 43750) / 100000;
			if (geometry != null && geometry.ShapeAdjustValues.Count > 3)
			{
				width1 = (min * (float)geometry.ShapeAdjustValues[0].Value);
				height0 = (min * (float)geometry.ShapeAdjustValues[1].Value);
				height1 = (min * (float)geometry.ShapeAdjustValues[2].Value);
				height2 = (min * (float)geometry.ShapeAdjustValues[3].Value);
			}
			float b = width1;
			float c = height2;
			float d = height1;
			float f = height0;
			float i = f - b / 2;

			PointF[] result = new PointF[4];
			result[0] = new PointF(recRight - d, recY);
			result[1] = new PointF(result[0].X, recY + f * 2);
			result[2] = new PointF(recX + (b / 2), recBottom);
			result[3] = new PointF(recRight, recY + f);
			return result;
		}
	}

	/// <summary>
	/// Draws an L-shaped arrow as nine polygon corners: a horizontal bar along one edge joins a
	/// vertical shaft that ends in a head. It keeps a text rectangle over the bar.
	/// </summary>
	class ShapeBentUpArrowShape2007 : BaseShape
	{
		/// <summary>
		/// The constructor sets this to the full shape size at (x, y). Each GenerateRoundedGraph
		/// call replaces it with the bar's rectangle, so the last generated outline decides where
		/// the text goes.
		/// </summary>
		RectangleF mTextRect = new RectangleF();

		internal ShapeBentUpArrowShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
			: base(g, x, y, shape)
		{
			mTextRect = new RectangleF(x, y, shape.OriginalRect.Width, shape.OriginalRect.Height);
		}

		/// <summary>
		/// Corners run from the head's left base to the tip and the head's right base. They
		/// continue down the shaft's outer side, along the bar, and back up the shaft's inner side.
		/// The text rectangle always covers the bar, one shaft thickness tall, from its open end to
		/// the shaft's outer side.
		/// </summary>
		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			float x = rectangle.X;
			float y = rectangle.Y;
			float width = rectangle.Width;
			float height = rectangle.Height;
			float width1 = 0;
			float height0 = 0;
			float height1 = 0;
			float min = Math.Min(width, height);
			if (_shape.Geometry != null)
			{
				if (_shape.Geometry.AdjustValues.Count > 2)
				{
					// Indices 0 to 2 are read once AdjustValues holds at least three
					// entries. Index 0 is the shaft thickness, 1 the head half-width and 2 the
					// head length.
					width1 = min * (Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / (Proportion));
					height0 = min * Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / (Proportion);
					height1 = min * Convert.ToSingle(_shape.Geometry.AdjustValues[2]) / (Proportion);
				}
				else
				{
					// With fewer than three adjust values all three defaults are used.
					width1 = min * (25000f / (Proportion));
					height0 = min * (25000f / (Proportion));
					height1 = min * (25000f / (Proportion));
				}
			}
			else
			{
				width1 = min * (25000f / (Proportion));
				height0 = min * (25000f / (Proportion));
				height1 = min * (25000f / (Proportion));
			}

			GraphicsPath _graphicsPath = new GraphicsPath();
			// d is the distance from the outer edge to the shaft's outer side: the head half-width
			// less half the shaft, which centers the shaft under the tip. With width1 = height0 =
			// height1 = 20 in a 100 × 80 rectangle at the origin, d = 10. Case 1 then gives
			// (60,20), (80,0), (100,20), (90,20), (90,80), (0,80), (0,60), (70,60), (70,20) and
			// text rect (0, 60, 90, 20).
			float d = height0 - width1 / 2;
			PointF[] p = new PointF[9];
			// Case 1 points up with the bar at the bottom. Case 2 mirrors it top to bottom, case 4
			// left to right and case 3 both. Any other value leaves all nine corners at the
			// origin.
			switch (_shape.LineDrawType)
			{
				case 1:
					p[0] = new PointF(x + (width - 2 * height0), y + height1);
					p[1] = new PointF(x + (width - height0), y);
					p[2] = new PointF(x + width, y + height1);
					p[3] = new PointF(x + (width - d), y + height1);
					p[4] = new PointF(x + (width - d), y + height);
					p[5] = new PointF(x, y + height);
					p[6] = new PointF(x, y + (height - width1));
					p[7] = new PointF(x + (width - width1 - d), y + (height - width1));
					p[8] = new PointF(x + (width - width1 - d), y + height1);
					mTextRect = new RectangleF(p[6].X, p[6].Y, p[3].X - p[6].X, p[5].Y - p[6].Y);
					break;
				case 2:
					p[0] = new PointF(x + (width - 2 * height0), y + height - height1);
					p[1] = new PointF(x + (width - height0), y + height);
					p[2] = new PointF(x + width, y + height - height1);
					p[3] = new PointF(x + (width - d), y + height - height1);
					p[4] = new PointF(x + (width - d), y);
					p[5] = new PointF(x, y);
					p[6] = new PointF(x, y + width1);
					p[7] = new PointF(x + (width - width1 - d), y + width1);
					p[8] = new PointF(x + (width - width1 - d), y + height - height1);
					mTextRect = new RectangleF(p[5].X, p[5].Y, p[4].X - p[5].X, p[6].Y - p[5].Y);
					break;
				case 3:
					p[0] = new PointF(x + 2 * height0, y + height - height1);
					p[1] = new PointF(x + height0, y + height);
					p[2] = new PointF(x, y + height - height1);
					p[3] = new PointF(x + d, y + height - height1);
					p[4] = new PointF(x + d, y);
					p[5] = new PointF(x + width, y);
					p[6] = new PointF(x + width, y + width1);
					p[7] = new PointF(x + width1 + d, y + width1);
					p[8] = new PointF(x + width1 + d, y + height - height1);
					mTextRect = new RectangleF(p[4].X, p[4].Y, p[5].X - p[4].X, p[6].Y - p[5].Y);
					break;
				case 4:
					p[0] = new PointF(x + 2 * height0, y + height1);
					p[1] = new PointF(x + height0, y);
					p[2] = new PointF(x, y + height1);
					p[3] = new PointF(x + d, y + height1);
					p[4] = new PointF(x + d, y + height);
					p[5] = new PointF(x + width, y + height);
					p[6] = new PointF(x + width, y + height - width1);
					p[7] = new PointF(x + width1 + d, y + height - width1);
					p[8] = new PointF(x + width1 + d, y + height1);
					mTextRect = new RectangleF(p[4].X, p[6].Y, p[5].X - p[4].X, p[5].Y - p[6].Y);
					break;
			}
			_graphicsPath.AddPolygon(p);
			return _graphicsPath;
		}

		/// <summary>
		/// Six anchors for the unmirrored layout: the tip, the head's left base, the bar's left
		/// end, the middle of the bar's bottom, the shaft's outer side below the head, and the
		/// head's right base. With r = (0, 0, 100, 80) and the defaults, each length is 20 and d =
		/// 10. That gives (80,0), (60,20), (0,70), (45,80), (90,50) and (100,20).
		/// </summary>
		internal static PointF[] GetConnectionPoints(RectangleF r, Geometry geometry)
		{
			float recX = r.X;
			float recY = r.Y;
			float recRight = r.X + r.Width;
			float recBottom = r.Y + r.Height;
			float recCenterX = recX + (r.Width / 2);
			float recCenterY = recY + (r.Height / 2);
			float width = r.Width;
			float height = r.Height;
			float min = Math.Min(width, height);
			float width1 = min * (25000) / 100000;
			float height0 = min * (25000) / 100000;
			float height1 = min * (25000) / 100000;
			// Given adjust values are used as fractions of the shorter side, without the 100000
			// divisor that the defaults use.
			if (geometry != null && geometry.ShapeAdjustValues.Count > 2)
			{
				width1 = (min * (float)geometry.ShapeAdjustValues[0].Value);
				height0 = (min * (float)geometry.ShapeAdjustValues[1].Value);
				height1 = (min * (float)geometry.ShapeAdjustValues[2].Value);
			}

			float d = height0 - width1 / 2;
			PointF[] result = new PointF[6];
			result[0] = new PointF(recRight - height0, recY);
			result[1] = new PointF(recRight - (height0 * 2), recY + height1);
			result[2] = new PointF(recX, recBottom - (height1 / 2));
			result[3] = new PointF(recX + (width - d) / 2, recBottom);
			result[4] = new PointF(recRight - d, recBottom - (height - height1) / 2);
			result[5] = new PointF(recRight, result[1].Y);
			return result;
		}

		/// <summary>
		/// Uses mTextRect, so the text follows the bar only after GenerateRoundedGraph has run for
		/// the current LineDrawType.
		/// </summary>
		internal override void DrawText()
		{
			base.DrawText(mTextRect);
		}
	}

	/// <summary>
	/// Draws a chevron: a band with a point at one end and a matching notch at the other, both
	/// width1 deep.
	/// </summary>
	class ShapeChevronShape2007 : BaseShape
	{
		internal ShapeChevronShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
			: base(g, x, y, shape)
		{
		}

		/// <summary>
		/// Cases 1 and 2 point right; cases 3 and 4 point left. The left-pointing outline is six
		/// AddLine segments ending back at p[0] rather than AddPolygon, and no CloseFigure is
		/// called. Any other LineDrawType returns an empty path.
		/// </summary>
		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			float x = rectangle.X;
			float y = rectangle.Y;
			float width = rectangle.Width;
			float height = rectangle.Height;
			float width1 = 0;
			float min = Math.Min(width, height);

			if (_shape.Geometry != null)
			{
				if (_shape.Geometry.AdjustValues.Count > 0)
				{
					width1 = min * (Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / (Proportion));
				}
				else
				{
					width1 = min * (50000f / (Proportion));
				}
			}
			else
			{
				width1 = min * (50000f / (Proportion));
			}
			GraphicsPath _graphicsPath = new GraphicsPath();
			PointF[] p = new PointF[6];

			switch (_shape.LineDrawType)
			{
				case 1:
				case 2:
					p[0] = new PointF(x, y);
					p[1] = new PointF(x + width - width1, y);
					p[2] = new PointF(x + width, y + height / 2);
					p[3] = new PointF(x + width - width1, y + height);
					p[4] = new PointF(x, y + height);
					p[5] = new PointF(x + width1, y + height / 2);
					_graphicsPath.AddPolygon(p);
					break;
				case 3:
				case 4:
					p[0] = new PointF(x + width, y);
					p[1] = new PointF(x + width1, y);
					p[2] = new PointF(x, y + height / 2);
					p[3] = new PointF(x + width1, y + height);
					p[4] = new PointF(x + width, y + height);
					p[5] = new PointF(x + width - width1, y + height / 2);
					_graphicsPath.AddLine(p[0], p[1]);
					_graphicsPath.AddLine(p[1], p[2]);
					_graphicsPath.AddLine(p[2], p[3]);
					_graphicsPath.AddLine(p[3], p[4]);
					_graphicsPath.AddLine(p[4], p[5]);
					_graphicsPath.AddLine(p[5], p[0]);
					break;
			}
			return _graphicsPath;
		}

		/// <summary>
		/// Starts from OriginalRect, insetting by half the line weight when an outline is drawn. It
		/// then reserves a third of the width plus a font-based offset on the aligned side. Left or
		/// Top alignment moves X right by that amount, Bottom or Right shrinks the width, and other
		/// alignments keep the bounds. For a 90-wide shape with offset 6, Left adds 36 to X.
		/// </summary>
		internal override void DrawText()
		{
			RectangleF bounds = _shape.OriginalRect;
			if (!_shape.Line.IsNoLine) bounds.Inflate(-(_shape.Line.Weight / 2f), -(_shape.Line.Weight / 2f));
			float arrowPartWidth = _shape.OriginalRect.Width / 3;
			float offSetTextWidth = UtilShape2007.GetTextOffSetWidth(_shape.Font);
			if (_shape.TextHorizontalAlignment == TextAlignmentType.Left || _shape.TextHorizontalAlignment == TextAlignmentType.Top)
			{
				bounds.X += offSetTextWidth + arrowPartWidth;
			}
			else if (_shape.TextHorizontalAlignment == TextAlignmentType.Bottom || _shape.TextHorizontalAlignment == TextAlignmentType.Right)
			{
				bounds.Width -= offSetTextWidth + arrowPartWidth;
			}

			// Text that is exactly one line feed draws nothing.
			if (_shape.Text.Equals("\n"))
				return;
			// The adjusted bounds go with OriginalRect and the rotation to
			// GetRotationRectFromOriginRect, and its result is the rectangle the text is drawn in.
			bounds = UtilShape2003.GetRotationRectFromOriginRect(_shape.OriginalRect, (float)_shape.Rotation, bounds);
			UtilShape2007.DrawText(_graphics, _shape, bounds, _shape.Text, _shape.TextOrientation, _shape.Font, _shape.FontColor, _shape.TextHorizontalAlignment, _shape.TextVerticalAlignment, _shape.TextDirection);
		}

		/// <summary>
		/// Four anchors for the right-pointing layout: the top edge midway along its straight part,
		/// the notch point, the bottom edge at the same X, and the tip. With r = (0, 0, 120, 60),
		/// min = 60 and width1 = 30, giving (45,0), (30,30), (45,60) and (120,30).
		/// </summary>
		internal static PointF[] GetConnectionPoints(RectangleF r, Geometry geometry)
		{
			float recX = r.X;
			float recY = r.Y;
			float recRight = r.X + r.Width;
			float recBottom = r.Y + r.Height;
			float recCenterX = recX + (r.Width / 2);
			float recCenterY = recY + (r.Height / 2);
			float width = r.Width;
			float height = r.Height;
			float min = Math.Min(width, height);
			float width1 = min * 50000 / 100000;
			if (geometry != null && geometry.ShapeAdjustValues.Count > 0)
			{
				width1 = (min * (float)geometry.ShapeAdjustValues[0].Value);
			}
			PointF[] result = new PointF[4];
			result[0] = new PointF(recX + (width - width1) / 2, recY);
			result[1] = new PointF(recX + width1, recCenterY);
			result[2] = new PointF(result[0].X, recBottom);
			result[3] = new PointF(recRight, recCenterY);
			return result;
		}
	}
}
