/*
 * Draws a conditional-format data bar inside one cell as vector shapes on a GarmenixCanvas.
 * GetOutput evaluates the rule's maximum and minimum thresholds through the base class's
 * calculation-context provider. It turns the cell value into a bar length between the rule's
 * MinLength and MaxLength percentages. It then picks the colour, resolves the text direction and
 * places the bar and its dashed axis line inside the cell. When rendering for an image,
 * AdjustBound and AdjustData snap every coordinate to whole device pixels; otherwise coordinates
 * pass through unchanged.
 */
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Rendering;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace Aspose.Cells.StyleObject
{
	internal class DataBarStyle : IConditionFormatStyle
	{
		/// <summary>
		/// Rule settings read on every render: thresholds, lengths, colours, border, axis and
		/// direction.
		/// </summary>
		internal DataBar m_DataBar;
		/// <summary>
		/// Set only by the four-argument constructor; turns on pixel snapping in the Adjust
		/// helpers.
		/// </summary>
		private bool m_ToImage = false;
		public DataBarStyle(FormulaCalcRelInfo relInfo, double cellValue, DataBar dataBar)
			: base(relInfo, cellValue)
		{
			m_DataBar = dataBar;
		}
		public DataBarStyle(FormulaCalcRelInfo relInfo, double cellValue, DataBar dataBar, bool isToImage)
			: this(relInfo, cellValue, dataBar)
		{
			m_ToImage = isToImage;
		}
		internal override FormatCondition Parent
		{
			get
			{
				return m_DataBar._fc;
			}
		}
		public override ArrayList GetHtmlOutputStream(RectangleF boundBox)
		{
			return null;
		}
		/// <summary>
		/// Returns null when any step throws; otherwise returns a canvas, which is empty when the
		/// bar is too narrow to draw and no axis line applies.
		/// </summary>
		public override GarmenixCanvas GetOutput(RectangleF boundBox, double[] scale, TextAlignmentType hAlignment, TextAlignmentType vAlignment)
		{
			// Leaves a one-unit margin on every side, so bars, clip and axis sit strictly inside
			// the cell border.
			RectangleF rectangleF = new RectangleF(boundBox.X + 1f, boundBox.Y + 1f, boundBox.Width - 2f, boundBox.Height - 2f);
			ArrayList arrayList = new ArrayList();
			double maxValue = 0.0;
			double minValue = 0.0;
			IFormulaCalcRelInfoProvider relInfoProvider = GetRelInfoProvider();
			IFormulaCalcNode calculatedValue = m_DataBar.MaxCfvo.GetCalculatedValue(relInfoProvider);
			// The minimum is evaluated only when the maximum is numeric; if either is not numeric
			// it stays 0.0, which can make both limits zero.
			if (calculatedValue.IsNumericNode)
			{
				maxValue = ((FormulaCalcNodeDouble)calculatedValue).DoubleValue;
				calculatedValue = m_DataBar.MinCfvo.GetCalculatedValue(relInfoProvider);
				if (calculatedValue.IsNumericNode)
				{
					minValue = ((FormulaCalcNodeDouble)calculatedValue).DoubleValue;
				}
			}
			// The thresholds are final here, so any context the provider built is released before
			// drawing.
			relInfoProvider.Dispose();
			try
			{
				float barRatio = 0f;
				// Degenerate range. With both limits zero there is no bar. Otherwise a value equal
				// to the limit gets a full bar only when both ends are automatic, and a half bar
				// if not; values above get a full bar and values below get none.
				if (maxValue == minValue)
				{
					if (maxValue == 0.0)
					{
						barRatio = 0f;
					}
					else
					{
						if (m_CellValue == maxValue)
						{
							if (m_DataBar.MaxCfvo.Type == FormatConditionValueType.AutomaticMax && m_DataBar.MinCfvo.Type == FormatConditionValueType.AutomaticMin)
							{
								barRatio = 1f;
							}
							else
							{
								barRatio = 0.5f;
							}
						}
						else if (m_CellValue > maxValue)
						{
							barRatio = 1f;
						}
						else
						{
							barRatio = 0f;
						}
					}
				}
				else if (maxValue < minValue && minValue > 0.0 && m_DataBar.MaxCfvo.Type == FormatConditionValueType.AutomaticMax && m_DataBar.AxisPosition == DataBarAxisPosition.Automatic)
				{
					// An automatic maximum that came out below a positive minimum gives no bar.
					barRatio = 0f;
				}
				else
				{
					// All-non-negative range. Example: min 20, max 100, cell 60 gives 0.6 with an
					// automatic minimum (measured from zero) and 0.5 with an explicit one.
					if (minValue >= 0.0)
					{
						if (m_DataBar.MinCfvo.Type == FormatConditionValueType.AutomaticMin)
						{
							barRatio = (float)(m_CellValue / maxValue);
						}
						else
						{
							barRatio = (float)((m_CellValue - minValue) / (maxValue - minValue));
						}
						// A midpoint axis leaves only half the width for positive bars.
						if (m_DataBar.AxisPosition == DataBarAxisPosition.Midpoint)
						{
							barRatio /= 2f;
						}
					}
					else if (maxValue <= 0.0)
					{
						// All-non-positive range, measured by magnitude. Example: min -80,
						// automatic max, cell -20 gives 20/80 = 0.25.
						if (m_DataBar.MaxCfvo.Type == FormatConditionValueType.AutomaticMax)
						{
							barRatio = (float)(Math.Abs(m_CellValue) / Math.Abs(minValue));
						}
						else
						{
							barRatio = (float)((Math.Abs(m_CellValue) - Math.Abs(maxValue)) / (maxValue - minValue));
						}
						if (m_DataBar.AxisPosition == DataBarAxisPosition.Midpoint)
						{
							barRatio /= 2f;
						}
						else if (m_DataBar.AxisPosition == DataBarAxisPosition.None)
						{
							// With no axis, negative bars are measured from the opposite edge, so
							// the ratio is flipped.
							barRatio = 1f - barRatio;
						}
					}
					else
					{
						// Mixed-sign range. Example: min -50, max 150, cell -25 gives 25/200 =
						// 0.125 for Automatic, 25/150/2 ≈ 0.083 for Midpoint and 25/200 = 0.125
						// for None.
						switch (m_DataBar.AxisPosition)
						{
						case DataBarAxisPosition.Automatic:
							barRatio = (float)(Math.Abs(m_CellValue) / (maxValue - minValue));
							break;
						case DataBarAxisPosition.Midpoint:
						{
							double val = Math.Max(Math.Abs(minValue), Math.Abs(maxValue));
							barRatio = (float)(Math.Abs(m_CellValue) / val / 2.0);
							break;
						}
						case DataBarAxisPosition.None:
							barRatio = (float)((m_CellValue - minValue) / (maxValue - minValue));
							break;
						default:
							barRatio = (float)(Math.Abs(m_CellValue) / (maxValue - minValue));
							break;
						}
					}
				}
				// Maps the 0..1 ratio onto the MinLength..MaxLength percentage band. Example:
				// ratio 0.25 with lengths 10 and 90 gives (0.25*80+10)/100 = 0.3 of the width; the
				// two checks below clamp to that band.
				barRatio = (barRatio * (m_DataBar.MaxLength - m_DataBar.MinLength) + m_DataBar.MinLength) / 100f;
				if (barRatio > m_DataBar.MaxLength / 100f)
				{
					barRatio = m_DataBar.MaxLength / 100f;
				}
				if (barRatio < m_DataBar.MinLength / 100f)
				{
					barRatio = m_DataBar.MinLength / 100f;
				}
				Color color;
				// Negative values use the negative-bar colour unless it is set to match positive
				// bars; alpha is always forced opaque.
				if (m_CellValue >= 0.0)
				{
					color = Color.FromArgb(255, m_DataBar.Color);
				}
				else
				{
					if (m_DataBar.NegativeBarFormat.ColorType == DataBarNegativeColorType.SameAsPositive)
					{
						color = Color.FromArgb(255, m_DataBar.Color);
					}
					else
					{
						color = Color.FromArgb(255, m_DataBar.NegativeBarFormat.Color);
					}
				}
				Color whiteColor = Color.FromArgb(255, 255, 255, 255);
				TextDirectionType textDirectionType = m_DataBar.Direction;
				// Context direction follows the sheet's right-to-left display setting, so later
				// code only sees LeftToRight or RightToLeft.
				if (textDirectionType == TextDirectionType.Context)
				{
					if (m_DataBar._fc._u_fmtConds._sheet.DisplayRightToLeft)
					{
						textDirectionType = TextDirectionType.RightToLeft;
					}
					else
					{
						textDirectionType = TextDirectionType.LeftToRight;
					}
				}
				// Fraction of the inner width, from its left edge, where the bar's base line sits.
				float axisRatio = 0f;
				if (minValue < 0.0 && maxValue > 0.0)
				{
					if (m_DataBar.AxisPosition == DataBarAxisPosition.Automatic)
					{
						if (textDirectionType == TextDirectionType.RightToLeft)
						{
							axisRatio = (float)(maxValue / (maxValue - minValue));
						}
						else
						{
							// Negatives get their share of the width on the left. Example:
							// -50..150 puts the axis at 50/200 = 0.25 for left-to-right and at
							// 150/200 = 0.75 for right-to-left.
							axisRatio = (float)(Math.Abs(minValue) / (maxValue - minValue));
						}
					}
					else if (m_DataBar.AxisPosition == DataBarAxisPosition.Midpoint)
					{
						axisRatio = 0.5f;
					}
				}
				else if (minValue >= 0.0)
				{
					// Non-negative bars start at the leading edge: left for left-to-right, right
					// for right-to-left.
					if (textDirectionType == TextDirectionType.RightToLeft)
					{
						axisRatio = 1f;
					}
					else
					{
						axisRatio = 0f;
					}
					if (m_DataBar.AxisPosition == DataBarAxisPosition.Midpoint)
					{
						axisRatio = 0.5f;
					}
				}
				else if (maxValue <= 0.0)
				{
					// Non-positive bars start at the trailing edge; with no axis they start from
					// the leading edge instead.
					if (textDirectionType == TextDirectionType.RightToLeft)
					{
						axisRatio = 0f;
					}
					else
					{
						axisRatio = 1f;
					}
					if (m_DataBar.AxisPosition == DataBarAxisPosition.Midpoint)
					{
						axisRatio = 0.5f;
					}
					else if (m_DataBar.AxisPosition == DataBarAxisPosition.None)
					{
						axisRatio = 1f - axisRatio;
					}
				}
				GarmenixCanvas garmenixCanvas = new GarmenixCanvas();
				// Bars thinner than 0.001 units are skipped entirely, but the axis line below can
				// still be drawn.
				if (barRatio * rectangleF.Width > 0.001f)
				{
					RectangleF barBound;
					ArrayList gradientPaths = null;
					// Mixed range with a visible axis: positive and negative bars grow in opposite
					// directions away from the axis.
					if (minValue < 0.0 && maxValue > 0.0 && m_DataBar.AxisPosition != DataBarAxisPosition.None)
					{
						if ((textDirectionType == TextDirectionType.RightToLeft && m_CellValue >= 0.0) || (textDirectionType == TextDirectionType.LeftToRight && m_CellValue < 0.0))
						{
							// Leftward bar: its right edge sits on the axis and it extends
							// barRatio of the width to the left.
							barBound = new RectangleF(new PointF(rectangleF.Location.X + rectangleF.Width * axisRatio - rectangleF.Width * barRatio, rectangleF.Location.Y), new SizeF(rectangleF.Width * barRatio, rectangleF.Height));
							barBound = AdjustBound(barBound, rectangleF);
							if (m_DataBar.BarFillType == DataBarFillType.Solid)
							{
								GarmenixPath barPath = new GarmenixPath(barBound);
								barPath.Brush = new SolidBrush(color);
								garmenixCanvas.Add(barPath);
							}
							else
							{
								// The gradient colour order is swapped compared with rightward
								// bars.
								gradientPaths = GarmenixGradientGenerator.CreateGradientPath(whiteColor, color, barBound, Aspose.Cells.Drawing.GradientStyleType.Vertical, 1);
							}
						}
						else
						{
							barBound = new RectangleF(new PointF(rectangleF.Location.X + rectangleF.Width * axisRatio, rectangleF.Location.Y), new SizeF(rectangleF.Width * barRatio, rectangleF.Height));
							barBound = AdjustBound(barBound, rectangleF);
							if (m_DataBar.BarFillType == DataBarFillType.Solid)
							{
								GarmenixPath barPath = new GarmenixPath(barBound);
								barPath.Brush = new SolidBrush(color);
								garmenixCanvas.Add(barPath);
							}
							else
							{
								gradientPaths = GarmenixGradientGenerator.CreateGradientPath(color, whiteColor, barBound, Aspose.Cells.Drawing.GradientStyleType.Vertical, 1);
							}
						}
					}
					else if ((textDirectionType == TextDirectionType.RightToLeft && m_CellValue >= 0.0) || (m_CellValue < 0.0 && ((textDirectionType == TextDirectionType.RightToLeft && m_DataBar.AxisPosition == DataBarAxisPosition.None) || (textDirectionType == TextDirectionType.LeftToRight && m_DataBar.AxisPosition != DataBarAxisPosition.None))))
					{
						// Single-sign ranges or no axis: these direction and sign combinations
						// grow leftward from the axis, and all others grow rightward.
						barBound = new RectangleF(new PointF(rectangleF.Location.X + rectangleF.Width * axisRatio - rectangleF.Width * barRatio, rectangleF.Location.Y), new SizeF(rectangleF.Width * barRatio, rectangleF.Height));
						barBound = AdjustBound(barBound, rectangleF);
						if (m_DataBar.BarFillType == DataBarFillType.Solid)
						{
							GarmenixPath barPath = new GarmenixPath(barBound);
							barPath.Brush = new SolidBrush(color);
							garmenixCanvas.Add(barPath);
						}
						else
						{
							gradientPaths = GarmenixGradientGenerator.CreateGradientPath(whiteColor, color, barBound, Aspose.Cells.Drawing.GradientStyleType.Vertical, 1);
						}
					}
					else
					{
						barBound = new RectangleF(new PointF(rectangleF.Location.X + rectangleF.Width * axisRatio, rectangleF.Location.Y), new SizeF(rectangleF.Width * barRatio, rectangleF.Height));
						barBound = AdjustBound(barBound, rectangleF);
						if (m_DataBar.BarFillType == DataBarFillType.Solid)
						{
							GarmenixPath barPath = new GarmenixPath(barBound);
							barPath.Brush = new SolidBrush(color);
							garmenixCanvas.Add(barPath);
						}
						else
						{
							gradientPaths = GarmenixGradientGenerator.CreateGradientPath(color, whiteColor, barBound, Aspose.Cells.Drawing.GradientStyleType.Vertical, 1);
						}
					}
					// The clip keeps the bar, gradient strips and border inside the inset
					// rectangle.
					garmenixCanvas.Clip = new GarmenixPath(rectangleF);
					if (gradientPaths != null)
					{
						foreach (GarmenixPath item in gradientPaths)
						{
							garmenixCanvas.Add(item);
						}
					}
					// The border outlines the same pixel-adjusted rectangle as the fill, and its
					// pen width scales with the horizontal factor.
					if (m_DataBar.BarBorder.Type == DataBarBorderType.Solid)
					{
						Color borderColor;
						if (m_CellValue >= 0.0)
						{
							borderColor = Color.FromArgb(255, m_DataBar.BarBorder.Color);
						}
						else
						{
							if (m_DataBar.NegativeBarFormat.BorderColorType == DataBarNegativeColorType.SameAsPositive)
							{
								borderColor = Color.FromArgb(255, m_DataBar.BarBorder.Color);
							}
							else
							{
								borderColor = Color.FromArgb(255, m_DataBar.NegativeBarFormat.BorderColor);
							}
						}
						GarmenixPath borderPath = new GarmenixPath(barBound);
						borderPath.Pen = new AsposePen(borderColor, 1f * (float)scale[0]);
						garmenixCanvas.Add(borderPath);
					}
				}
				// An axis on either edge, or with no axis position set, draws no line.
				if (axisRatio > 0f && axisRatio < 1f && m_DataBar.AxisPosition != DataBarAxisPosition.None)
				{
					Color axisColor = Color.FromArgb(255, m_DataBar.AxisColor);
					// A pure white axis colour (RGB 255,255,255) draws nothing.
					if (axisColor.R != 255 || axisColor.G != 255 || axisColor.B != 255)
					{
						AsposePen asposePen = new AsposePen(axisColor, 1f * (float)scale[0]);
						asposePen.PenType = PenType.SolidColor;
						// One unit on and one unit off gives a dotted vertical line.
						asposePen.DashPattern = new float[2]
						{
							1f,
							1f
						};
						float axisX = rectangleF.Location.X + rectangleF.Width * axisRatio;
						GarmenixLine axisLine = new GarmenixLine(axisX, rectangleF.Location.Y, axisX, rectangleF.Location.Y + rectangleF.Height, asposePen);
						garmenixCanvas.Add(axisLine);
					}
				}
				return garmenixCanvas;
			}
			catch
			{
				return null;
			}
		}
		public override bool IsShowValue()
		{
			return m_DataBar.ShowValue;
		}
		/// <summary>
		/// Delegates each edge and size to AdjustData; with pixel snapping and a solid border the
		/// bar shrinks by two units, as long as something remains.
		/// </summary>
		private RectangleF AdjustBound(RectangleF bound, RectangleF boundBox)
		{
			float left = bound.Left;
			float right = bound.Right;
			if (m_ToImage && m_DataBar.BarBorder.Type == DataBarBorderType.Solid)
			{
				return new RectangleF(AdjustData(left, false), AdjustData(bound.Top, false), AdjustData((right - left - 2f > 0f) ? (right - left - 2f) : (right - left), true), AdjustData((bound.Height - 2f > 0f) ? (bound.Height - 2f) : bound.Height, true));
			}
			return new RectangleF(AdjustData(left, false), AdjustData(bound.Top, false), AdjustData(right - left, true), AdjustData(bound.Height, true));
		}
		/// <summary>
		/// Converts points to device pixels at UnitHelper.DPI, rounds by adding 0.5 and truncating,
		/// and converts back. Example at DPI 96: 10 pt becomes 13.83, then 13 px, then 9.75 pt.
		/// Widths and heights never drop below one pixel.
		/// </summary>
		private float AdjustData(float data, bool isWidthHeight)
		{
			if (!m_ToImage)
			{
				return data;
			}
			int num = (int)(data * UnitHelper.DPI / 72f + 0.5);
			if (isWidthHeight && num == 0)
			{
				num = 1;
			}
			return (float)num * 72f / UnitHelper.DPI;
		}
		/// <summary>
		/// Edges within 0.1 of the cell box are pulled in by one unit. If that crosses them over,
		/// the original bound's X and Width are used instead.
		/// </summary>
		internal RectangleF AdjustBoundForHtml(RectangleF bound, RectangleF boundBox)
		{
			float left = bound.Left;
			float right = bound.Right;
			if (Math.Abs(left - boundBox.Left) <= 0.1)
			{
				left = boundBox.Left + 1f;
			}
			if (Math.Abs(right - boundBox.Right) <= 0.1)
			{
				right = boundBox.Right - 1f;
			}
			RectangleF result;
			if (right - left < 0f)
			{
				if (m_ToImage && m_DataBar.BarBorder.Type == DataBarBorderType.Solid)
				{
					result = new RectangleF(AdjustDataForHtml(bound.X), AdjustDataForHtml(bound.Y), AdjustDataForHtml((bound.Width - 2f > 0f) ? (bound.Width - 2f) : bound.Width), AdjustDataForHtml((bound.Height - 2f > 0f) ? (bound.Height - 2f) : bound.Height));
				}
				else
				{
					result = new RectangleF(AdjustDataForHtml(bound.X), AdjustDataForHtml(bound.Y), AdjustDataForHtml(bound.Width), AdjustDataForHtml(bound.Height));
				}
			}
			else if (m_ToImage && m_DataBar.BarBorder.Type == DataBarBorderType.Solid)
			{
				result = new RectangleF(AdjustDataForHtml(left), AdjustDataForHtml(bound.Top), AdjustDataForHtml((right - left - 2f > 0f) ? (right - left - 2f) : (right - left)), AdjustDataForHtml((bound.Height - 2f > 0f) ? (bound.Height - 2f) : bound.Height));
			}
			else
			{
				result = new RectangleF(AdjustDataForHtml(left), AdjustDataForHtml(bound.Top), AdjustDataForHtml(right - left), AdjustDataForHtml(bound.Height));
			}
			return result;
		}
		/// <summary>
		/// Same point-to-pixel rounding as AdjustData, but without the one-pixel minimum.
		/// </summary>
		private float AdjustDataForHtml(float data)
		{
			if (!m_ToImage)
			{
				return data;
			}
			return (int)(data * UnitHelper.DPI / 72f + 0.5) * 72f / UnitHelper.DPI;
		}
	}
}
