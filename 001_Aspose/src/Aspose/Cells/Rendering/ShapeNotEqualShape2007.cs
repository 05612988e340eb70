/*
 * Builds the outline, text area and connection points of a shape made of two horizontal bars
 * crossed by a slanted band. The constructor sets a starting text rectangle and, depending on the
 * shape's LineDrawType, resets the graphics transform and applies a mirror or half-turn about the
 * shape's bounds. GenerateRoundedGraph derives bar thickness, gap and slant angle from the
 * geometry's adjust values or built-in defaults, traces a 20-point outline and overwrites
 * mTextRect, which TextRect then returns. GetConnectionPoints is static and computes six anchor
 * points from a rectangle alone.
 */
using System;
using Aspose.Cells.Drawing;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering;

internal class ShapeNotEqualShape2007 : BaseShape
{
    /// <summary>
    /// Starts as the shape's original size at its position; GenerateRoundedGraph replaces it with
    /// the area spanned by the bars, or with RectangleF.Empty when the bar thickness is not
    /// positive.
    /// </summary>
    private RectangleF mTextRect = default(RectangleF);
	internal ShapeNotEqualShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
		: base(g, x, y, shape)
	{
		mTextRect = new RectangleF(x, y, shape.OriginalRect.Width, shape.OriginalRect.Height);

		// Cases 2 to 4 first restore the root transform, so each mirror is applied to the root
		// rather than stacked on an earlier one. Each matrix maps the shape box onto itself: case
		// 2 mirrors vertically (y becomes Height - y), case 3 turns it half round, and case 4
		// mirrors horizontally. Any other value, including 1, leaves the transform unchanged.
		switch (_shape.LineDrawType)
		{
			case 1:
				break;
			case 2:
				Matrix temp1 = new Matrix(1, 0, 0, -1, 0, _shape.ActualRect.Height);
				this._graphics.RestoreRootTransorm();
				this._graphics.MultiplyTransform(temp1);
				temp1.Dispose();
				break;
			case 3:
				Matrix temp2 = new Matrix(-1, 0, 0, -1, _shape.ActualRect.Width, _shape.ActualRect.Height);
				this._graphics.RestoreRootTransorm();
				this._graphics.MultiplyTransform(temp2);
				temp2.Dispose();
				break;
			case 4:
				Matrix temp3 = new Matrix(-1, 0, 0, 1, _shape.ActualRect.Width, 0);
				this._graphics.RestoreRootTransorm();
				this._graphics.MultiplyTransform(temp3);
				temp3.Dispose();
				break;
		}
	}

	internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
	{
		GraphicsPath Graph = new GraphicsPath();

		float firstAdjustValue = 0;
		float secondAdjustValue = 0;
		float thirdAdjustValue = 0;
		if (_shape.Geometry != null)
		{
			// With fewer than three adjust values the defaults are used, even if one or two are
			// present. The first and third values are scaled by shape height over Proportion to
			// give bar thickness and gap. The second is in 60000ths of a degree, so 6600000 gives
			// 110.
			if (_shape.Geometry.AdjustValues.Count > 2)
			{
				firstAdjustValue = _shape.Height * Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion;
				secondAdjustValue = Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / 60000;
				thirdAdjustValue = _shape.Height * Convert.ToSingle(_shape.Geometry.AdjustValues[2]) / Proportion;
			}
			else
			{
				firstAdjustValue = _shape.Height * 23520 / Proportion;
				secondAdjustValue = 110;
				thirdAdjustValue = _shape.Height * 11759 / Proportion;
			}
		}
		else
		{
			firstAdjustValue = _shape.Height * 23520 / Proportion;
			secondAdjustValue = 110;
			thirdAdjustValue = _shape.Height * 11759 / Proportion;
		}
		float insideAngle = 0f;
		// The angle is folded to an acute one (110 degrees becomes 70), so every tan below is
		// positive. Which way the band leans is handled instead by the two point layouts.
		if (secondAdjustValue < 90)
		{
			insideAngle = (float)ShapeMath.ToRadians(secondAdjustValue);
		}
		else
		{
			insideAngle = (float)ShapeMath.ToRadians(180 - secondAdjustValue);
		}
		// Bars start 13.5% of the width in from each side; for a width of 200 that is x = 27 and x
		// = 173.
		float lineWidth = 0.135f * rectangle.Width;
		float rightBasic = rectangle.Width - lineWidth;

		// auxHeight is the empty strip above the upper bar and below the lower bar: the height
		// minus two bar thicknesses and the gap, halved. bottom is the lower bar's bottom edge.
		float auxHeight = (rectangle.Height - firstAdjustValue * 2 - thirdAdjustValue) / 2;
		float bottom = rectangle.Height - auxHeight;
		float auxOffsetYFrom = 0;
		float auxOffsetXFrom = 0;
		// The bar thickness is split along the slant angle into vertical and horizontal parts,
		// which set how far the band's end caps step in.
		float tan = firstAdjustValue;
		auxOffsetYFrom = (float)(tan * System.Math.Cos(insideAngle));
		auxOffsetXFrom = (float)(tan * System.Math.Sin(insideAngle));

		float auxOffsetXTotal = 0;
		float ysum = 0;
		// ysum is the height from the top cap down to the upper bar, and auxOffsetXTotal is the
		// band's horizontal run over that height.
		ysum = auxHeight - auxOffsetYFrom;
		auxOffsetXTotal = (float)(ysum / System.Math.Tan(insideAngle));

		float auxOffsetXEnd = 0;
		float auxDegreeBottomHeight = 0;
		// auxOffsetXEnd is the band's horizontal run from the top down to the lower bar's bottom
		// edge.
		auxDegreeBottomHeight = rectangle.Height - auxHeight;
		auxOffsetXEnd = (float)(auxDegreeBottomHeight / System.Math.Tan(insideAngle));

		// Half of the width left over after the cap offset and the full run, so the band sits
		// centred horizontally.
		float quarterWidth = (rectangle.Width - auxOffsetXFrom - auxOffsetXEnd) / 2;

		float firstShapeValue = 0;
		float secondShapeValue = 0;
		float thirdShapeValue = 0;
		float fourthShapeValue = 0;
		float fifthShapeValue = 0;
		float sixthShapeValue = 0;
		float seventhShapeValue = 0;
		float eighthShapeValue = 0;
		float ninthShapeValue = 0;

		// In each branch an x value is where a band edge crosses a bar edge. Each step down by a
		// bar thickness or the gap moves it by that height divided by tan, in opposite directions
		// for acute and obtuse angles.
		if (secondAdjustValue < 90)
		{
			firstShapeValue = rectangle.Width - quarterWidth - (firstAdjustValue * 2 + thirdAdjustValue + ysum) / (float)(System.Math.Tan(insideAngle));
			secondShapeValue = (rectangle.Width - quarterWidth - (ysum + firstAdjustValue + thirdAdjustValue) / (float)(System.Math.Tan(insideAngle)));
			thirdShapeValue = (rectangle.Width - quarterWidth - (ysum + firstAdjustValue) / (float)(System.Math.Tan(insideAngle)));
			fourthShapeValue = (rectangle.Width - quarterWidth - (ysum) / (float)(System.Math.Tan(insideAngle)));
			fifthShapeValue = (rectangle.Width - quarterWidth);
			ninthShapeValue = (ysum + firstAdjustValue * 2 + thirdAdjustValue) / (float)(System.Math.Tan(insideAngle)) + quarterWidth;

			sixthShapeValue = (ysum + firstAdjustValue * 2 + thirdAdjustValue) / (float)(System.Math.Tan(insideAngle)) + quarterWidth;
			seventhShapeValue = (ysum + firstAdjustValue + thirdAdjustValue) / (float)(System.Math.Tan(insideAngle)) + quarterWidth;
			eighthShapeValue = (ysum + firstAdjustValue) / (float)(System.Math.Tan(insideAngle)) + quarterWidth;
		}
		else
		{
			firstShapeValue = (rectangle.Width - quarterWidth - auxOffsetXTotal);
			secondShapeValue = rectangle.Width - quarterWidth - (ysum + firstAdjustValue) / (float)(System.Math.Tan(insideAngle));
			thirdShapeValue = rectangle.Width - quarterWidth - (ysum + firstAdjustValue + thirdAdjustValue) / (float)(System.Math.Tan(insideAngle));
			fourthShapeValue = rectangle.Width - quarterWidth - (ysum + firstAdjustValue * 2 + thirdAdjustValue) / (float)(System.Math.Tan(insideAngle));
			fifthShapeValue = rectangle.Width - quarterWidth - (ysum + firstAdjustValue * 2 + thirdAdjustValue + auxHeight) / (float)(System.Math.Tan(insideAngle));
			sixthShapeValue = (ysum + firstAdjustValue * 2 + thirdAdjustValue) / (float)(System.Math.Tan(insideAngle)) + quarterWidth;
			seventhShapeValue = (ysum + firstAdjustValue) / (float)(System.Math.Tan(insideAngle)) + quarterWidth;
			eighthShapeValue = (ysum + firstAdjustValue + thirdAdjustValue) / (float)(System.Math.Tan(insideAngle)) + quarterWidth;
		}
		PointF[] points = new PointF[20];

		// Checked only after every value is computed: a non-positive bar thickness yields an empty
		// path and an empty text rectangle.
		if (firstAdjustValue <= 0)
		{
			mTextRect = RectangleF.Empty;
			return Graph;
		}
		// Clockwise from the upper bar's left end: along its top to the band, round the band's top
		// cap (2, 3), out to the bar's right end (5, 6) and back along its underside. Then down
		// through the gap to the lower bar (8 to 10), round the band's bottom cap (12, 13), and
		// back along the lower bar's underside and the left halves of both bars to point 0.
		if (secondAdjustValue < 90)
		{
			points[0] = new PointF(_offsetX + lineWidth, _offsetY + auxHeight);
			points[1] = new PointF(_offsetX + quarterWidth + auxOffsetXTotal, _offsetY + auxHeight);
			points[2] = new PointF(_offsetX + quarterWidth, _offsetY + auxOffsetYFrom);
			points[3] = new PointF(_offsetX + quarterWidth + auxOffsetXFrom, _offsetY);
			points[4] = new PointF(_offsetX + firstShapeValue + auxOffsetXTotal, _offsetY + auxHeight);
			points[5] = new PointF(_offsetX + rightBasic, _offsetY + auxHeight);
			points[6] = new PointF(_offsetX + rightBasic, _offsetY + auxHeight + firstAdjustValue);
			points[7] = new PointF(_offsetX + secondShapeValue + auxOffsetXTotal, _offsetY + auxHeight + firstAdjustValue);
			points[8] = new PointF(_offsetX + thirdShapeValue + auxOffsetXTotal, _offsetY + auxHeight + firstAdjustValue + thirdAdjustValue);
			points[9] = new PointF(_offsetX + rightBasic, _offsetY + auxHeight + firstAdjustValue + thirdAdjustValue);
			points[10] = new PointF(_offsetX + rightBasic, _offsetY + auxHeight + firstAdjustValue * 2 + thirdAdjustValue);
			points[11] = new PointF(_offsetX + fourthShapeValue + auxOffsetXTotal, _offsetY + auxHeight + firstAdjustValue * 2 + thirdAdjustValue);
			points[12] = new PointF(_offsetX + fifthShapeValue + auxOffsetXTotal, _offsetY + rectangle.Height - auxOffsetYFrom);
			points[13] = new PointF(_offsetX + rectangle.Width - quarterWidth - auxOffsetXFrom + auxOffsetXTotal, _offsetY + rectangle.Height);
			points[14] = new PointF(_offsetX + ninthShapeValue, _offsetY + bottom);
			points[15] = new PointF(_offsetX + lineWidth, _offsetY + bottom);
			points[16] = new PointF(_offsetX + lineWidth, _offsetY + auxHeight + thirdAdjustValue + firstAdjustValue);
			points[17] = new PointF(_offsetX + seventhShapeValue, _offsetY + auxHeight + thirdAdjustValue + firstAdjustValue);
			points[18] = new PointF(_offsetX + eighthShapeValue, _offsetY + auxHeight + firstAdjustValue);
			points[19] = new PointF(_offsetX + lineWidth, _offsetY + auxHeight + firstAdjustValue);
		}
		else
		{
			points[0] = new PointF(_offsetX + lineWidth, _offsetY + auxHeight);
			points[1] = new PointF(_offsetX + sixthShapeValue - auxOffsetXTotal, _offsetY + auxHeight);
			points[2] = new PointF(_offsetX + quarterWidth + auxOffsetXEnd, _offsetY);
			points[3] = new PointF(_offsetX + quarterWidth + auxOffsetXEnd + auxOffsetXFrom, _offsetY + auxOffsetYFrom);
			points[4] = new PointF(_offsetX + firstShapeValue, _offsetY + auxHeight);
			points[5] = new PointF(_offsetX + rightBasic, _offsetY + auxHeight);
			points[6] = new PointF(_offsetX + rightBasic, _offsetY + auxHeight + firstAdjustValue);
			points[7] = new PointF(_offsetX + secondShapeValue, _offsetY + auxHeight + firstAdjustValue);
			points[8] = new PointF(_offsetX + thirdShapeValue, _offsetY + auxHeight + firstAdjustValue + thirdAdjustValue);
			points[9] = new PointF(_offsetX + rightBasic, _offsetY + auxHeight + firstAdjustValue + thirdAdjustValue);
			points[10] = new PointF(_offsetX + rightBasic, _offsetY + auxHeight + firstAdjustValue * 2 + thirdAdjustValue);
			points[11] = new PointF(_offsetX + fourthShapeValue, _offsetY + auxHeight + firstAdjustValue * 2 + thirdAdjustValue);
			points[12] = new PointF(_offsetX + fifthShapeValue, _offsetY + rectangle.Height);
			points[13] = new PointF(_offsetX + quarterWidth - auxOffsetXTotal, _offsetY + rectangle.Height - auxOffsetYFrom);
			points[14] = new PointF(_offsetX + quarterWidth, _offsetY + bottom);
			points[15] = new PointF(_offsetX + lineWidth, _offsetY + bottom);
			points[16] = new PointF(_offsetX + lineWidth, _offsetY + auxHeight + thirdAdjustValue + firstAdjustValue);
			points[17] = new PointF(_offsetX + seventhShapeValue - auxOffsetXTotal, _offsetY + auxHeight + thirdAdjustValue + firstAdjustValue);
			points[18] = new PointF(_offsetX + eighthShapeValue - auxOffsetXTotal, _offsetY + auxHeight + firstAdjustValue);
			points[19] = new PointF(_offsetX + lineWidth, _offsetY + auxHeight + firstAdjustValue);
		}
		Graph.AddLine(points[0], points[1]);
		Graph.AddLine(points[1], points[2]);
		Graph.AddLine(points[2], points[3]);
		Graph.AddLine(points[3], points[4]);
		Graph.AddLine(points[4], points[5]);
		Graph.AddLine(points[5], points[6]);
		Graph.AddLine(points[6], points[7]);
		Graph.AddLine(points[7], points[8]);
		Graph.AddLine(points[8], points[9]);
		Graph.AddLine(points[9], points[10]);
		Graph.AddLine(points[10], points[11]);
		Graph.AddLine(points[11], points[12]);
		Graph.AddLine(points[12], points[13]);
		Graph.AddLine(points[13], points[14]);
		// The segment from points[14] to points[15] is not added here, but GraphicsPath.AddLine
		// joins the previous end to the new start within an open figure, so that edge is still
		// drawn. CloseFigure then joins back to points[0].
		Graph.AddLine(points[15], points[16]);
		Graph.AddLine(points[16], points[17]);
		Graph.AddLine(points[17], points[18]);
		Graph.AddLine(points[18], points[19]);
		Graph.AddLine(points[19], points[0]);
		Graph.CloseFigure();
		// Spans from the upper bar's top-left inner end to the bars' right end and down to the
		// lower bar's bottom edge; for a width of 200 that is x from 27 to 173.
		mTextRect = new RectangleF(points[0].X, points[0].Y, points[5].X - points[0].X, points[15].Y - points[0].Y);
		return Graph;
	}

	/// <summary>
	/// Ignores its argument and returns the rectangle set by the constructor or by the last
	/// GenerateRoundedGraph call, so it reflects the outline only after that method has run.
	/// </summary>
	internal override RectangleF TextRect(RectangleF rectText)
	{
		return mTextRect;
	}

    internal static PointF[] GetConnectionPoints(RectangleF r, Geometry geometry)
    {
        float left = r.X;
        float top = r.Y;
        float right = r.X + r.Width;
        float bottom = r.Y + r.Height;
        float centerX = left + r.Width / 2f;
        float centerY = top + r.Height / 2f;
        float width = r.Width;
        float height = r.Height;
        // Defaults are fractions of the height. Supplied values are read directly as fractions
        // through Value, and the angle comes from OriginalValue in 60000ths of a degree.
        float adjustValue1 = height * 0.2352f;
        float adjustValue2 = 110f;
        float adjustValue3 = height * 0.1176f;
        if (geometry != null && geometry.ShapeAdjustValues.Count > 2)
        {
            adjustValue1 = height * (float)geometry.ShapeAdjustValues[0].Value;
            adjustValue2 = (float)geometry.ShapeAdjustValues[1].OriginalValue / 60000f;
            adjustValue3 = height * (float)geometry.ShapeAdjustValues[2].Value;
        }
        // The angle is not folded here. With the default 110 degrees, tan is about -2.747, so
        // auxOffsetXFrom is negative and the band points swap sides of the centre.
        float insideAngle = (float)ShapeMath.ToRadians(adjustValue2);
        float lineWidth = width * 0.135f;
        float auxHeight = (height - adjustValue1 * 2.0f - adjustValue3) / 2.0f;
        float auxOffsetXFrom = height / (float)System.Math.Tan(insideAngle) / 2f;
        // Order: right ends of the upper and lower bars at mid-thickness, a point near the bottom
        // on the band, left ends of the lower and upper bars, and a point near the top on the
        // band. For r = (0, 0, 200, 100) with defaults, auxHeight is 20.6 and the points are (173,
        // 32.36), (173, 67.64), (81.8, 93.38), (27, 67.64), (27, 32.36) and (118.2, 6.62).
        PointF[] result = new PointF[6];
        result[0] = new PointF(right - lineWidth, top + auxHeight + adjustValue1 / 2f);
        result[1] = new PointF(result[0].X, bottom - auxHeight - adjustValue1 / 2f);
        result[2] = new PointF(centerX + auxOffsetXFrom, bottom - auxOffsetXFrom / (float)System.Math.Tan(insideAngle));
        result[3] = new PointF(left + lineWidth, result[1].Y);
        result[4] = new PointF(result[3].X, result[0].Y);
        result[5] = new PointF(centerX - auxOffsetXFrom, top + auxOffsetXFrom / (float)System.Math.Tan(insideAngle));
        return result;
    }
}
