/*
 * Draws a vertical scroll as five GraphicsPath pieces from GetPath for signs 0 to 4, each laid out
 * in one of four orientations chosen by LineDrawType 1, 2, 3 or 4; any other LineDrawType gives
 * empty paths. The roll size is the first adjust value, or 2761 when there is none, times the
 * shorter side of the shape over Proportion. DrawShapeGraph fills the pieces in the order 0, 1, 3,
 * 2, 4, strokes all five, draws the text, and then disposes brushes, paths and pen.
 */
using Aspose.Cells.Internal.Rendering;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	internal class ShapeVerticalScrollShape2003 : BaseShape
	{
		internal ShapeVerticalScrollShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
			: base(g, x, y, shape)
		{
		}

		internal override void DrawShapeGraph()
		{
			float x = _shape.X;
			float y = _shape.Y;
			float width = _shape.Width;
			float height = _shape.Height;
			RectangleF rect = new RectangleF(x, y, width, height);
			GarmenixPen pen = UtilShape2003.GetPen(_shape.Line);
			GraphicsPath path = GetPath(x, y, width, height, 0);
			Brush fillBrush = UtilShape2003.GetFillBrush(_shape.Fill, path);
			GraphicsPath path2 = GetPath(x, y, width, height, 1);
			Brush fillBrush2 = UtilShape2003.GetFillBrush(_shape.Fill, path2);
			GraphicsPath path3 = GetPath(x, y, width, height, 2);
			// Pieces 2 and 4 get brushes built with the extra 0.8f and 0f arguments; the other
			// three get the plain fill brush.
			Brush fillBrush3 = UtilShape2003.GetFillBrush(_shape.Fill, path3, 0.8f, 0f);
			GraphicsPath path4 = GetPath(x, y, width, height, 3);
			Brush fillBrush4 = UtilShape2003.GetFillBrush(_shape.Fill, path4);
			GraphicsPath path5 = GetPath(x, y, width, height, 4);
			Brush fillBrush5 = UtilShape2003.GetFillBrush(_shape.Fill, path5, 0.8f, 0f);
			// Piece 3 is filled before piece 2, so pieces 2 and 4 with the 0.8f brushes are
			// painted over it.
			if (!_shape.Fill.IsNoFill)
			{
				_graphics.FillPath(fillBrush, path);
				_graphics.FillPath(fillBrush2, path2);
				_graphics.FillPath(fillBrush4, path4);
				_graphics.FillPath(fillBrush3, path3);
				_graphics.FillPath(fillBrush5, path5);
			}
			if (!_shape.Line.IsNoLine)
			{
				_graphics.DrawPath(pen, path);
				_graphics.DrawPath(pen, path2);
				_graphics.DrawPath(pen, path3);
				_graphics.DrawPath(pen, path4);
				_graphics.DrawPath(pen, path5);
			}
			// Text is drawn before any resource is released.
			DrawText();
			// The null-conditional calls let a null brush from GetFillBrush pass; paths and pen
			// are disposed without a check.
			fillBrush?.Dispose();
			fillBrush2?.Dispose();
			fillBrush3?.Dispose();
			fillBrush4?.Dispose();
			fillBrush5?.Dispose();
			path.Dispose();
			path2.Dispose();
			path3.Dispose();
			path4.Dispose();
			path5.Dispose();
			pen.Dispose();
		}

		private GraphicsPath GetPath(float startX, float startY, float width, float height, int sign)
		{
			GraphicsPath graphicsPath = new GraphicsPath();
			float size = 0f;
			// Only the first adjust value is used, converted to float; one that cannot convert
			// makes Convert throw.
			if (_shape.Geometry.AdjustValues.Count > 0)
			{
				// Example: a 200 x 100 shape with an adjust equal to Proportion gives roll 100,
				// the shorter side.
				size = System.Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) * ((_shape.Width > _shape.Height) ? _shape.Height : _shape.Width) / Proportion;
			}
			else
			{
				size = 2761f * ((_shape.Width > _shape.Height) ? _shape.Height : _shape.Width) / Proportion;
			}
			// Roll is the diameter of the big curls; half of it is the diameter of the small inner
			// curls and the offset of most straight edges.
			float roll = size;
			// Case 2 places the pieces of case 1 top to bottom reversed, case 4 left to right
			// reversed, and case 3 both.
			switch (_shape.LineDrawType)
			{
			case 1:
				// Sign 0 is the body in two figures. First, the left edge at x + roll runs from
				// the top roll down into the bottom-left curl. Then the bottom edge, the right
				// edge at x + width - roll, and a small curl inside the top roll close it off.
				if (sign == 0)
				{
					graphicsPath.AddArc(startX + roll, startY, roll, roll, 0f, -180f);
					graphicsPath.AddLine(startX + roll, startY + roll / 2f, startX + roll, startY + height - roll / 2f);
					graphicsPath.AddArc(startX, startY + height - roll, roll, roll, 0f, 90f);
					graphicsPath.StartFigure();
					// The bottom edge stops 1.5 * roll short of the right so it meets the quarter
					// arc whose box starts at width - 2 * roll.
					graphicsPath.AddLine(startX + roll / 2f, startY + height, startX + width - 1.5f * roll, startY + height);
					graphicsPath.AddArc(startX + width - 2f * roll, startY + height - roll, roll, roll, 90f, -90f);
					graphicsPath.AddLine(startX + width - roll, startY + height - roll / 2f, startX + width - roll, startY + roll);
					// The small curl has diameter roll / 2 and is centred at (x + 1.5 * roll, y +
					// 0.75 * roll), inside the top roll's left half.
					graphicsPath.AddArc(startX + 1.25f * roll, startY + roll / 2f, roll / 2f, roll / 2f, 90f, 180f);
					graphicsPath.AddLine(startX + 1.5f * roll, startY + roll / 2f, startX + 2f * roll, startY + roll / 2f);
				}
				else if (sign == 1)
				{
					// Sign 1 is the front of the top roll: a half arc at its left plus the band
					// from x + 1.5 * roll to the right end cap along y + roll.
					graphicsPath.AddArc(startX + roll, startY, roll, roll, -90f, 180f);
					graphicsPath.StartFigure();
					graphicsPath.AddLine(startX + 1.5f * roll, startY + roll, startX + width - roll / 2f, startY + roll);
					graphicsPath.AddArc(startX + width - roll, startY, roll, roll, 90f, -180f);
					graphicsPath.AddLine(startX + width - roll / 2f, startY, startX + 1.5f * roll, startY);
				}
				else if (sign == 2)
				{
					// Sign 2 is a closed figure between the top roll's lower-left quarter and the
					// small curl, later filled with a 0.8f brush.
					graphicsPath.AddArc(startX + roll, startY, roll, roll, 0f, 90f);
					graphicsPath.AddArc(startX + 1.25f * roll, startY + roll / 2f, roll / 2f, roll / 2f, 90f, 180f);
					graphicsPath.CloseFigure();
				}
				else if (sign == 3)
				{
					// Sign 3 is the small curl at the bottom-left: a half arc next to a
					// three-sided outline roll / 2 wide.
					graphicsPath.AddArc(startX + 0.25f * roll, startY + height - roll, roll / 2f, roll / 2f, -90f, 180f);
					graphicsPath.StartFigure();
					graphicsPath.AddLine(startX + roll / 2f, startY + height - roll / 2f, startX + roll, startY + height - roll / 2f);
					graphicsPath.AddLine(startX + roll, startY + height - roll / 2f, startX + roll, startY + height - roll);
					graphicsPath.AddLine(startX + roll, startY + height - roll, startX + roll / 2f, startY + height - roll);
				}
				else
				{
					// The else branch, sign 4 as called, is the other half of the small bottom
					// curl plus a three-quarter turn of the bottom roll, also filled with a 0.8f
					// brush.
					graphicsPath.AddArc(startX + 0.25f * roll, startY + height - roll, roll / 2f, roll / 2f, 90f, -180f);
					graphicsPath.StartFigure();
					graphicsPath.AddArc(startX, startY + height - roll, roll, roll, -90f, -270f);
					graphicsPath.AddLine(startX + roll, startY + height - roll / 2f, startX + roll / 2f, startY + height - roll / 2f);
				}
				break;
			// Case 2: arcs use y + height - roll where case 1 uses y, so the roll that spans the
			// width moves to the bottom and the small curls move to the top-left.
			case 2:
				if (sign == 0)
				{
					// The body starts at the bottom roll and climbs the left edge to the top-left
					// curl, then runs along the top and down the right side to the small curl near
					// the bottom.
					graphicsPath.AddArc(startX + roll, startY + height - roll, roll, roll, 0f, 180f);
					graphicsPath.AddLine(startX + roll, startY + height - roll / 2f, startX + roll, startY + roll / 2f);
					graphicsPath.AddArc(startX, startY, roll, roll, 0f, -90f);
					graphicsPath.StartFigure();
					graphicsPath.AddLine(startX + roll / 2f, startY, startX + width - 1.5f * roll, startY);
					graphicsPath.AddArc(startX + width - 2f * roll, startY, roll, roll, 270f, 90f);
					graphicsPath.AddLine(startX + width - roll, startY + roll / 2f, startX + width - roll, startY + height - roll);
					graphicsPath.AddArc(startX + 1.25f * roll, startY + height - roll, roll / 2f, roll / 2f, 270f, -180f);
					graphicsPath.AddLine(startX + 1.5f * roll, startY + height - roll / 2f, startX + 2f * roll, startY + height - roll / 2f);
				}
				else if (sign == 1)
				{
					// The front of the bottom roll: a half arc at its left plus the band along y +
					// height out to the right end cap.
					graphicsPath.AddArc(startX + roll, startY + height - roll, roll, roll, 270f, 180f);
					graphicsPath.StartFigure();
					graphicsPath.AddLine(startX + 1.5f * roll, startY + height, startX + width - roll / 2f, startY + height);
					graphicsPath.AddArc(startX + width - roll, startY + height - roll, roll, roll, 90f, -180f);
					graphicsPath.AddLine(startX + width - roll / 2f, startY + height - roll, startX + 1.5f * roll, startY + height - roll);
				}
				else if (sign == 2)
				{
					graphicsPath.AddArc(startX + roll, startY + height - roll, roll, roll, 0f, -90f);
					graphicsPath.AddArc(startX + 1.25f * roll, startY + height - roll, roll / 2f, roll / 2f, 270f, -180f);
					graphicsPath.CloseFigure();
				}
				else if (sign == 3)
				{
					// The small curl sits at the top-left here, centred roll / 2 below the top
					// edge.
					graphicsPath.AddArc(startX + 0.25f * roll, startY + roll / 2f, roll / 2f, roll / 2f, 270f, 180f);
					graphicsPath.StartFigure();
					graphicsPath.AddLine(startX + roll / 2f, startY + roll, startX + roll, startY + roll);
					graphicsPath.AddLine(startX + roll, startY + roll, startX + roll, startY + roll / 2f);
					graphicsPath.AddLine(startX + roll, startY + roll / 2f, startX + roll / 2f, startY + roll / 2f);
				}
				else
				{
					graphicsPath.AddArc(startX + 0.25f * roll, startY + roll / 2f, roll / 2f, roll / 2f, 270f, 180f);
					graphicsPath.StartFigure();
					graphicsPath.AddArc(startX, startY, roll, roll, 90f, 270f);
					graphicsPath.AddLine(startX + roll, startY + roll / 2f, startX + roll / 2f, startY + roll / 2f);
				}
				break;
			// Case 4: the large roll arcs start at x + width - 2 * roll and the small curls sit
			// near the right edge, giving case 1's layout seen in a mirror.
			case 4:
				if (sign == 0)
				{
					// The body's right edge is at x + width - roll and its left edge at x + roll,
					// as in case 1 with sides swapped.
					graphicsPath.AddArc(startX + width - 2f * roll, startY, roll, roll, 180f, 180f);
					graphicsPath.AddLine(startX + width - roll, startY + roll / 2f, startX + width - roll, startY + height - roll / 2f);
					graphicsPath.AddArc(startX + width - roll, startY + height - roll, roll, roll, 180f, -90f);
					graphicsPath.StartFigure();
					graphicsPath.AddLine(startX + width - roll / 2f, startY + height, startX + 1.5f * roll, startY + height);
					graphicsPath.AddArc(startX + roll, startY + height - roll, roll, roll, 90f, 90f);
					graphicsPath.AddLine(startX + roll, startY + height - roll / 2f, startX + roll, startY + roll);
					graphicsPath.AddArc(startX + width - 1.75f * roll, startY + roll / 2f, roll / 2f, roll / 2f, 90f, -180f);
					graphicsPath.AddLine(startX + width - 1.5f * roll, startY + roll / 2f, startX + width - 2f * roll, startY + roll / 2f);
				}
				else if (sign == 1)
				{
					// The band along the top runs from x + width - 1.5 * roll back to the left end
					// cap, then returns along y + roll.
					graphicsPath.AddLine(startX + width - 1.5f * roll, startY, startX + roll / 2f, startY);
					graphicsPath.AddArc(startX, startY, roll, roll, 270f, -180f);
					graphicsPath.AddLine(startX + roll / 2f, startY + roll, startX + width - 1.5f * roll, startY + roll);
					graphicsPath.StartFigure();
					graphicsPath.AddArc(startX + width - 2f * roll, startY, roll, roll, 90f, 180f);
				}
				else if (sign == 2)
				{
					graphicsPath.AddArc(startX + width - 2f * roll, startY, roll, roll, 180f, -90f);
					graphicsPath.AddArc(startX + width - 1.75f * roll, startY + roll / 2f, roll / 2f, roll / 2f, 90f, -180f);
					graphicsPath.CloseFigure();
				}
				else if (sign == 3)
				{
					// The small bottom curl is on the right, with its box starting 0.75 * roll in
					// from the right edge.
					graphicsPath.AddArc(startX + width - 0.75f * roll, startY + height - roll, roll / 2f, roll / 2f, 90f, 180f);
					graphicsPath.StartFigure();
					graphicsPath.AddLine(startX + width - roll / 2f, startY + height - roll, startX + width - roll, startY + height - roll);
					graphicsPath.AddLine(startX + width - roll, startY + height - roll / 2f, startX + width - roll / 2f, startY + height - roll / 2f);
				}
				else
				{
					graphicsPath.AddArc(startX + width - 0.75f * roll, startY + height - roll, roll / 2f, roll / 2f, 90f, 180f);
					graphicsPath.AddArc(startX + width - roll, startY + height - roll, roll, roll, 270f, 270f);
					graphicsPath.StartFigure();
					graphicsPath.AddLine(startX + width - roll, startY + height - roll / 2f, startX + width - roll / 2f, startY + height - roll / 2f);
				}
				break;
			// Case 3 combines case 4's right-side placement with case 2's bottom placement of the
			// roll that spans the width.
			case 3:
				if (sign == 0)
				{
					// The body starts at the bottom roll on the right and climbs to the top-right
					// curl, then runs along the top and down the left edge at x + roll.
					graphicsPath.AddArc(startX + width - 2f * roll, startY + height - roll, roll, roll, 180f, -180f);
					graphicsPath.AddLine(startX + width - roll, startY + height - roll / 2f, startX + width - roll, startY + roll / 2f);
					graphicsPath.AddArc(startX + width - roll, startY, roll, roll, 180f, 90f);
					graphicsPath.StartFigure();
					graphicsPath.AddLine(startX + width - roll / 2f, startY, startX + 1.5f * roll, startY);
					graphicsPath.AddArc(startX + roll, startY, roll, roll, 270f, -90f);
					graphicsPath.AddLine(startX + roll, startY + roll / 2f, startX + roll, startY + height - roll);
					graphicsPath.AddLine(startX + roll, startY + height - roll, startX + width - 1.5f * roll, startY + height - roll);
					graphicsPath.AddArc(startX + width - 1.75f * roll, startY + height - roll, roll / 2f, roll / 2f, 270f, 180f);
					graphicsPath.AddLine(startX + width - 1.5f * roll, startY + height - roll / 2f, startX + width - 2f * roll, startY + height - roll / 2f);
				}
				else if (sign == 1)
				{
					// The band along the bottom runs from x + width - 1.5 * roll to the left end
					// cap and back along the bottom edge.
					graphicsPath.AddLine(startX + width - 1.5f * roll, startY + height - roll, startX + roll / 2f, startY + height - roll);
					graphicsPath.AddArc(startX, startY + height - roll, roll, roll, 270f, -180f);
					graphicsPath.AddLine(startX + roll / 2f, startY + height, startX + width - 1.5f * roll, startY + height);
					graphicsPath.StartFigure();
					graphicsPath.AddArc(startX + width - 2f * roll, startY + height - roll, roll, roll, 90f, 180f);
				}
				else if (sign == 2)
				{
					graphicsPath.AddArc(startX + width - 2f * roll, startY + height - roll, roll, roll, 270f, -90f);
					graphicsPath.AddArc(startX + width - 1.75f * roll, startY + height - roll, roll / 2f, roll / 2f, 90f, -180f);
					graphicsPath.CloseFigure();
				}
				else if (sign == 3)
				{
					// The small curl is at the top-right, centred roll / 2 below the top edge.
					graphicsPath.AddArc(startX + width - 0.75f * roll, startY + roll / 2f, roll / 2f, roll / 2f, 270f, -180f);
					graphicsPath.StartFigure();
					graphicsPath.AddLine(startX + width - roll / 2f, startY + roll, startX + width - roll, startY + roll);
					graphicsPath.AddLine(startX + width - roll, startY + roll, startX + width - roll, startY + roll / 2f);
					graphicsPath.AddLine(startX + width - roll, startY + roll / 2f, startX + width - roll / 2f, startY + roll / 2f);
				}
				else
				{
					graphicsPath.AddArc(startX + width - 0.75f * roll, startY + roll / 2f, roll / 2f, roll / 2f, 270f, -180f);
					graphicsPath.AddArc(startX + width - roll, startY, roll, roll, 90f, -270f);
					graphicsPath.AddLine(startX + width - roll, startY + roll / 2f, startX + width - roll / 2f, startY + roll / 2f);
					graphicsPath.StartFigure();
				}
				break;
			}
			// For a LineDrawType outside 1 to 4 the path stays empty, so nothing is filled or
			// stroked for that piece.
			return graphicsPath;
		}
	}
}
