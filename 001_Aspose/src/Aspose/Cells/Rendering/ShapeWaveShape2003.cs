/*
 * Supplies the outline of a wave shape. GenerateRoundedGraph does not use the rectangle it
 * receives: it passes the shape's own bounds to GetPath, which builds one closed figure from a
 * Bezier along the top and one along the bottom. The first adjust value sets the amplitude as a
 * fraction of height, and the second sets a horizontal shift centred on 10800. The flip flags and
 * the sign of the shift choose where each curve sits and which way it is traced.
 */
using Aspose.Cells.Internal.Rendering;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	internal class ShapeWaveShape2003 : BaseShape
	{
		internal ShapeWaveShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
			: base(g, x, y, shape)
		{
		}

		internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
		{
			float x = _shape.X;
			float y = _shape.Y;
			float width = _shape.Width;
			float height = _shape.Height;
			return GetPath(x, y, width, height);
		}

		private GraphicsPath GetPath(float startX, float startY, float width, float height)
		{
			GraphicsPath graphicsPath = new GraphicsPath();
			float amplitude = 0f;
			float shift = 0f;
			// Two values: amplitude from the first, shift from the second. One value: it sets the
			// amplitude if its ID is 327 and is otherwise read as the shift. None, or more than
			// two: amplitude 2880 and no shift.
			switch (_shape.Geometry.AdjustValues.Count)
			{
			case 2:
				amplitude = System.Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) * height / Proportion;
				// The shift is zero at an adjust of 10800; an adjust of 10800 + Proportion / 10
				// moves the wave a tenth of the width.
				shift = (System.Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[1]).Value) - 10800f) * width / Proportion;
				break;
			case 1:
				if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327)
				{
					amplitude = System.Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) * height / Proportion;
					shift = 0f * width / Proportion;
				}
				else
				{
					amplitude = 2880f * height / Proportion;
					shift = (System.Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) - 10800f) * width / Proportion;
				}
				break;
			default:
				amplitude = 2880f * height / Proportion;
				shift = 0f * width / Proportion;
				break;
			}
			// Each curve spans the width minus twice the shift's size. E.g. width 400 with shift
			// 50 gives waveWidth 300, so for a positive shift the top runs x to x + 300 and the
			// bottom x + 100 to x + 400.
			float waveWidth = width - 2f * System.Math.Abs(shift);
			// When exactly one flip is set, the else branch traces the top edge right to left and
			// the bottom edge left to right, mirroring the unflipped outline.
			if (_shape.IsHorizonalFlipped == _shape.IsVerticalFlipped)
			{
				// A non-negative shift puts the top curve at the left and the bottom curve at the
				// right; a negative shift swaps the sides.
				if (shift >= 0f)
				{
					// Both control points sit at the curve's horizontal midpoint, at -2 and +4
					// amplitudes from the edge line, which bends the edge into a wave.
					graphicsPath.AddBezier(startX, startY + amplitude, startX + waveWidth / 2f, startY - 2f * amplitude, startX + 1f * waveWidth / 2f, startY + 4f * amplitude, startX + waveWidth, startY + amplitude);
					graphicsPath.AddBezier(startX + width, startY + height - amplitude, startX + 2f * System.Math.Abs(shift) + 1f * waveWidth / 2f, startY + height + 2f * amplitude, startX + 2f * System.Math.Abs(shift) + waveWidth / 2f, startY + height - 4f * amplitude, startX + 2f * System.Math.Abs(shift), startY + height - amplitude);
					// Consecutive curves in one figure are joined by straight lines, so the top's
					// end links to the bottom's start, and closing links the bottom's end back to
					// the top's start.
					graphicsPath.CloseFigure();
				}
				else
				{
					graphicsPath.AddBezier(startX + 2f * System.Math.Abs(shift), startY + amplitude, startX + 2f * System.Math.Abs(shift) + waveWidth / 2f, startY - 2f * amplitude, startX + 2f * System.Math.Abs(shift) + waveWidth / 2f, startY + 4f * amplitude, startX + width, startY + amplitude);
					graphicsPath.AddBezier(startX + waveWidth, startY + height - amplitude, startX + waveWidth / 2f, startY + height + 2f * amplitude, startX + waveWidth / 2f, startY + height - 4f * amplitude, startX, startY + height - amplitude);
					graphicsPath.CloseFigure();
				}
			}
			else if (shift >= 0f)
			{
				graphicsPath.AddBezier(startX + width, startY + amplitude, startX + 2f * System.Math.Abs(shift) + waveWidth / 2f, startY - 2f * amplitude, startX + 2f * System.Math.Abs(shift) + waveWidth / 2f, startY + 4f * amplitude, startX + 2f * System.Math.Abs(shift), startY + amplitude);
				graphicsPath.AddBezier(startX, startY + height - amplitude, startX + waveWidth / 2f, startY + height + 2f * amplitude, startX + waveWidth / 2f, startY + height - 4f * amplitude, startX + waveWidth, startY + height - amplitude);
				graphicsPath.CloseFigure();
			}
			else
			{
				graphicsPath.AddBezier(startX + waveWidth, startY + amplitude, startX + waveWidth / 2f, startY - 2f * amplitude, startX + waveWidth / 2f, startY + 4f * amplitude, startX, startY + amplitude);
				graphicsPath.AddBezier(startX + 2f * System.Math.Abs(shift), startY + height - amplitude, startX + 2f * System.Math.Abs(shift) + waveWidth / 2f, startY + height + 2f * amplitude, startX + 2f * System.Math.Abs(shift) + waveWidth / 2f, startY + height - 4f * amplitude, startX + width, startY + height - amplitude);
				graphicsPath.CloseFigure();
			}
			return graphicsPath;
		}
	}
}
