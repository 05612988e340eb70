/*
 * Paints conditional-format color scales by mapping a cell value onto a color between the scale's
 * end colors. Each method evaluates the max, min and (for three colors) mid thresholds, in that
 * order, through one cursor from OpenCursor. It then turns the cell's position between them into a
 * ratio and blends each RGB channel linearly. CreateBrush picks the two- or three-stop shape
 * builder, and each builder wraps the color in a filled rectangle.
 */
using System;
using System.Collections;
using System.Drawing;
using Aspose.Cells;

internal sealed class ColorScalePainter : BarRendererBase
{
	internal ColorScale Scale;

	public ColorScalePainter(EvalContext3 context, double value, ColorScale scale) : base(context, value)
	{
		Scale = scale;
	}

	internal override FormatCondition GetFormatCondition()
	{
		return Scale.Condition;
	}

	internal Color InterpolateTwoStop()
	{
		// The ratio stays 0 if a threshold is not numeric, so the result is then the min color.
		double ratio = 0.0;
		ICursor cursor = OpenCursor();
		Color maxColor = Scale.MaxColor;
		Color minColor = Scale.MinColor;
		FormulaValue2 value = Scale.MaxCfvo.Evaluate(cursor);
		if (value.IsNumeric())
		{
			double maxValue = ((NumberValue)value).ToDouble();
			value = Scale.MinCfvo.Evaluate(cursor);
			if (value.IsNumeric())
			{
				double minValue = ((NumberValue)value).ToDouble();
				// When both thresholds are equal, no range exists; a cell at or above them gets
				// the max color, and the rest get the min color.
				if (maxValue == minValue)
				{
					if (CellValue >= maxValue)
					{
						ratio = 1.0;
					}
				}
				else
				{
					if (CellValue >= maxValue)
					{
						return maxColor;
					}
					if (CellValue < minValue)
					{
						return minColor;
					}
					// Example: min 0, max 100, cell 25, min color (0,0,0), max color (200,100,0)
					// gives ratio 0.25 and color (50,25,0).
					ratio = (float)((CellValue - minValue) / (maxValue - minValue));
				}
			}
		}
		cursor.Advance();
		int red = (int)((maxColor.R - minColor.R) * ratio + minColor.R);
		red = ClampChannel(red);
		int green = (int)((maxColor.G - minColor.G) * ratio + minColor.G);
		green = ClampChannel(green);
		int blue = (int)((maxColor.B - minColor.B) * ratio + minColor.B);
		blue = ClampChannel(blue);
		return Color.FromArgb(255, red, green, blue);
	}

	/// <summary>
	/// Negative channels are mirrored to their absolute value, so -10 becomes 10, and anything
	/// above 255 is capped at 255.
	/// </summary>
	internal static int ClampChannel(int channel)
	{
		if (channel < 0)
		{
			channel = -channel;
		}
		if (channel > 255)
		{
			channel = 255;
		}
		return channel;
	}

	internal Color InterpolateThreeStop()
	{
		double ratio = 0.0;
		Color maxColor = Scale.MaxColor;
		Color minColor = Scale.MinColor;
		ICursor cursor = OpenCursor();
		FormulaValue2 value = Scale.MaxCfvo.Evaluate(cursor);
		if (value.IsNumeric())
		{
			double maxValue = ((NumberValue)value).ToDouble();
			value = Scale.MinCfvo.Evaluate(cursor);
			if (value.IsNumeric())
			{
				double minValue = ((NumberValue)value).ToDouble();
				value = Scale.MidCfvo.Evaluate(cursor);
				if (value.IsNumeric())
				{
					double midValue = ((NumberValue)value).ToDouble();
					// At or above the midpoint, the lower end moves to the mid color. The lower
					// bound is raised to mid only when mid lies strictly between min and max. When
					// mid equals min and the cell sits exactly at min, the min color is kept.
					if (CellValue >= midValue)
					{
						if (midValue != minValue || CellValue != minValue)
						{
							minColor = Scale.MidColor;
							if (midValue > minValue && midValue < maxValue)
							{
								minValue = midValue;
							}
						}
					}
					else
					{
						// Below the midpoint, the upper end becomes the mid color, and the upper
						// bound drops to mid if mid is below max.
						if (midValue < maxValue)
						{
							maxValue = midValue;
						}
						maxColor = Scale.MidColor;
					}
					if (CellValue < minValue)
					{
						return minColor;
					}
					if (CellValue > maxValue)
					{
						return maxColor;
					}
					if (maxValue == minValue)
					{
						if (midValue <= maxValue)
						{
							ratio = 1.0;
						}
					}
					else
					{
						// Example: min 0, mid 50, max 100, cell 75: the bounds become 50..100 with
						// mid and max colors, so the ratio is 0.5.
						ratio = (float)((CellValue - minValue) / (maxValue - minValue));
					}
				}
			}
		}
		cursor.Advance();
		// Unlike InterpolateTwoStop, these channels are not passed through ClampChannel.
		int red = (int)((maxColor.R - minColor.R) * ratio + minColor.R);
		int green = (int)((maxColor.G - minColor.G) * ratio + minColor.G);
		int blue = (int)((maxColor.B - minColor.B) * ratio + minColor.B);
		return Color.FromArgb(255, red, green, blue);
	}

	/// <summary>
	/// As in InterpolateTwoStop, out-of-range cells take the matching end color, since the ratio
	/// is kept within 0..1.
	/// </summary>
	private DrawingElement CreateTwoStopShape(RectangleF rect, double[] values, TextAlignmentType alignment)
	{
		double ratio = 0.0;
		ICursor cursor = OpenCursor();
		FormulaValue2 value = Scale.MaxCfvo.Evaluate(cursor);
		if (value.IsNumeric())
		{
			double maxValue = ((NumberValue)value).ToDouble();
			value = Scale.MinCfvo.Evaluate(cursor);
			if (value.IsNumeric())
			{
				double minValue = ((NumberValue)value).ToDouble();
				if (maxValue == minValue)
				{
					if (CellValue >= maxValue)
					{
						ratio = 1.0;
					}
				}
				else
				{
					ratio = (float)((CellValue - minValue) / (maxValue - minValue));
				}
			}
		}
		// Limits the ratio to 0..1 so a value outside the thresholds cannot push the channels past
		// either end color.
		ratio = Math.Max(0.0, Math.Min(1.0, ratio));
		cursor.Advance();
		Color maxColor = Scale.MaxColor;
		Color minColor = Scale.MinColor;
		int red = (int)((maxColor.R - minColor.R) * ratio + minColor.R);
		int green = (int)((maxColor.G - minColor.G) * ratio + minColor.G);
		int blue = (int)((maxColor.B - minColor.B) * ratio + minColor.B);
		Color color = Color.FromArgb(255, red, green, blue);
		try
		{
			DrawingElement element = new DrawingElement();
			FilledShape shape = new FilledShape(rect);
			shape.SetBrush(new SolidBrush(color));
			element.Add(shape);
			return element;
		}
		catch
		{
			// Any failure while building the shape yields no element instead of an exception.
			return null;
		}
	}

	private DrawingElement CreateThreeStopShape(RectangleF rect, double[] values, TextAlignmentType alignment)
	{
		// Stays Color.Empty when any threshold is not numeric.
		Color color = Color.Empty;
		ICursor cursor = OpenCursor();
		FormulaValue2 value = Scale.MaxCfvo.Evaluate(cursor);
		if (value.IsNumeric())
		{
			double maxValue = ((NumberValue)value).ToDouble();
			value = Scale.MinCfvo.Evaluate(cursor);
			if (value.IsNumeric())
			{
				double minValue = ((NumberValue)value).ToDouble();
				value = Scale.MidCfvo.Evaluate(cursor);
				if (value.IsNumeric())
				{
					double midValue = ((NumberValue)value).ToDouble();
					Color maxColor = Scale.MaxColor;
					Color minColor = Scale.MinColor;
					// Out-of-range checks use the original max and min, before the midpoint
					// adjustment below; those cells get the matching end color made fully opaque.
					if (CellValue > maxValue)
					{
						color = Color.FromArgb(255, maxColor);
					}
					else if (CellValue < minValue)
					{
						color = Color.FromArgb(255, minColor);
					}
					else
					{
						if (CellValue >= midValue)
						{
							if (midValue != minValue || CellValue != minValue)
							{
								minColor = Scale.MidColor;
								if (midValue > minValue && midValue < maxValue)
								{
									minValue = midValue;
								}
							}
						}
						else
						{
							maxColor = Scale.MidColor;
							if (midValue < maxValue)
							{
								maxValue = midValue;
							}
						}
						double ratio;
						if (maxValue == minValue)
						{
							// With equal bounds after adjustment, the upper color is used only if
							// mid does not exceed the bound.
							if (midValue <= maxValue)
							{
								ratio = 1.0;
							}
							else
							{
								ratio = 0.0;
							}
						}
						else
						{
							ratio = (float)((CellValue - minValue) / (maxValue - minValue));
						}
						int red = (int)((maxColor.R - minColor.R) * ratio + minColor.R);
						int green = (int)((maxColor.G - minColor.G) * ratio + minColor.G);
						int blue = (int)((maxColor.B - minColor.B) * ratio + minColor.B);
						color = Color.FromArgb(255, red, green, blue);
					}
				}
			}
		}
		cursor.Advance();
		try
		{
			DrawingElement element = new DrawingElement();
			FilledShape shape = new FilledShape(rect);
			shape.SetBrush(new SolidBrush(color));
			element.Add(shape);
			return element;
		}
		catch
		{
			return null;
		}
	}

	/// <summary>
	/// Only the vertical alignment is passed on, and any exception from either builder becomes a
	/// null result.
	/// </summary>
	public override DrawingElement CreateBrush(RectangleF rect, double[] values, TextAlignmentType horizontal, TextAlignmentType vertical)
	{
		try
		{
			if (!Scale.IsThreeColor())
			{
				return CreateTwoStopShape(rect, values, vertical);
			}
			return CreateThreeStopShape(rect, values, vertical);
		}
		catch
		{
			return null;
		}
	}

	public override ArrayList GetPathSegments(RectangleF rect)
	{
		// A color scale fills the whole rectangle, so no path segments are returned.
		return null;
	}

	public override bool IsColorScale()
	{
		return true;
	}
}
