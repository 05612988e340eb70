/*
 * Draws two parts of a 2007-style chart axis: the minor tick marks on a logarithmic value axis,
 * and the category labels of a histogram. The tick routine chooses which side of the axis line
 * each tick goes on. It then steps evenly between two powers of the log base and maps each value
 * onto the axis span. The label routine places the label band vertically and splits the plot width
 * into equal slots from the histogram helper's column count. For each column it draws the helper's
 * category name through one of four paths. InitAxisLabels runs before the loop because each label
 * text is written into axis.AxisLabels.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.GelModel.Charts;
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Rendering;
using Aspose.Cells.Rendering.Engine;

namespace Aspose.Cells.Rendering
{
	internal partial struct AxisHelperChart2007
	{	
		/// <summary>
		/// Fills the gap between two adjacent major log ticks, whose exponent values are turned
		/// into real values by GetPowerValue. With base 10, min = 10 and max = 100, step is 10. The
		/// loop skips 10 because it is not above min + 4, draws at 20, 30 … 90, and stops at 100
		/// because 100 is not below 95.
		/// </summary>
		private static void RenderValueAxisMinorTicksForLog(AbstractGraphics g, 
			AxisRender2007 axis, bool reversed, float left, float y0, float y1, double majorScaleValue, double majorScaleValue0)
		{
			if (axis.MinorTickMark == TickMarkTypeChart.None)
			{
				return;
			}

			AxisRender2007 axis1 = GetOtherAxis(axis);

			// plot draws a tick from left towards +x, and minus draws one from left towards -x;
			// Cross sets both.
			bool plot = false;
			bool minus = false;
			switch(axis.MinorTickMark)
			{
				case TickMarkTypeChart.Inside:
					plot = true;
					if (reversed)
					{
						plot = false;
						minus = true;
					}
					//强制对位
					if (axis1.IsCrossMaximum)
					{
                        // When the other axis crosses at its maximum, the side chosen from
                        // reversed is swapped. Inside ticks go right only when reversed, and
                        // outside ticks go right only when not reversed.
                        if (reversed)
                        {
                            plot = true;
                            minus = false;
                        }
                        else
                        {
                            plot = false;
                            minus = true;
                        }
					}
					break;
				case TickMarkTypeChart.Outside:
					minus = true;
					if (reversed)
					{
						minus = false;
						plot = true;
					}
					//强制对位
					if (axis1.IsCrossMaximum)
					{
                        if (!reversed)
                        {
                            plot = true;
                            minus = false;
                        }
                        else
                        {
                            minus = true;
                            plot = false;
                        }
					}
					break;
				case TickMarkTypeChart.Cross:
					plot = true;
					minus = true;
					break;
			}

			// The step is constant in value, so successive minor ticks crowd together on screen as
			// they approach max.
			double max = axis.GetPowerValue(majorScaleValue);
			double min = axis.GetPowerValue(majorScaleValue0);
			double step = max / axis.LogBase;
			double majorScaleValue2 = step;
			if(axis.IsPlotOrderReversed == false)
			{
				while(majorScaleValue2 < (max)-(step * .5))
				{
					if(majorScaleValue2 > (min)+(step * .4))
					{
						// k is the value's log position as a share of the LogMinValue–LogMaxValue
						// range, scaled to y1 - y0. In this branch it is measured up from y1: a
						// share of 0.7 with y0 = 0 and y1 = 100 gives y = 30.
						double k = (axis.GetLogValue(majorScaleValue2)-axis.LogMinValue) * (y1-y0) / (axis.LogMaxValue - axis.LogMinValue);
						float y = (float)(y1-k);
						if(plot)
						{
							axis.AxisLineInternal.Paint(left, 
								y, 
								left+axis.MinorTickLength, 
								y);
						}
						if(minus)
						{
							axis.AxisLineInternal.Paint(left-axis.MinorTickLength, 
								y, 
								left, 
								y);
						}
					}

					majorScaleValue2 = majorScaleValue2 + step;
				}
			}
			else
			{
				while(majorScaleValue2 < max - step * .5)
				{
					if(majorScaleValue2 > min + step * .4)
					{
						// In the reversed plot order the same share is measured down from y0, so
						// 0.7 gives y = 70.
						double k = (axis.GetLogValue(majorScaleValue2)-axis.LogMinValue) * (y1-y0) / (axis.LogMaxValue - axis.LogMinValue);
						float y = (float)(y0 + k);
						if(plot)
						{
							axis.AxisLineInternal.Paint(left, 
								y, 
								left+axis.MinorTickLength, 
								y);
						}
						if(minus)
						{
							axis.AxisLineInternal.Paint(left-axis.MinorTickLength, 
								y, 
								left, 
								y);
						}
					}

					majorScaleValue2 = majorScaleValue2 + step;
				}
			}
		}

		/// <summary>
		/// Renders the category labels on a histogram chart.
		/// </summary>
		/// <param name="g">The drawing object.</param>
		/// <param name="axis">The axis object.</param>
		/// <param name="reversed">The value indicates if the axis is reversed or not.</param>
		/// <param name="top">The top position of the rectangle will be painted.</param>
		/// <param name="plotAreaRect">The rectangle contains the plot area.</param>
		/// <param name="maxPointsCount">The max points count each category.</param>
		/// <param name="isDisplayAxisSameAsBar">The value indicates if the category axis is same as bar.</param>
		internal static void RenderHistogramCategoryLabels(AbstractGraphics g, 
			AxisRender2007 axis, 
			bool reversed, 
			float top, 
			Rectangle plotAreaRect, 
			int maxPointsCount, 
			bool isDisplayAxisSameAsBar)
		{
			// An empty plot area draws nothing and leaves AxisLabels uninitialised.
			if (UtilDrawing.IsEmptySize(plotAreaRect))
			{
				return;
			}

			float y1 = 0;

			TextAlignmentTypeChart alignV = TextAlignmentTypeChart.Top;
			float addHeight = 0;

			// The offset taken from LabelsInstance applies only when labels are shown.
			if (axis.TickMarkLabelPosition != TickLabelPositionChart.None)
			{
				addHeight += axis.TickLabelsInternal.LabelsInstance;
			}

			float y2 = 0;
			
			// y1 is the top of the label box and y2 is the edge it aligns to. NextToAxis puts both
			// below the plot bottom. Low puts the band above the plot top and bottom-aligns it,
			// one first-row height above y2. High works from top and is bottom-aligned only when
			// reversed. Any other position leaves both at 0.
			if (axis.TickMarkLabelPosition == TickLabelPositionChart.NextToAxis)
			{
				y1 = plotAreaRect.Bottom + addHeight;
				y2 = plotAreaRect.Bottom + addHeight;
			}
			else if (axis.TickMarkLabelPosition == TickLabelPositionChart.Low)
			{
				alignV = TextAlignmentTypeChart.Bottom;
				y1 = plotAreaRect.Y - addHeight - axis.TickMarkLabelHeightOfFirstRow;
				y2 = plotAreaRect.Y - addHeight;
			}
			else if (axis.TickMarkLabelPosition == TickLabelPositionChart.High)
			{
				if (reversed)
				{
					y1 = top - addHeight - axis.TickMarkLabelHeightOfFirstRow;
					y2 = top - addHeight;
					alignV = TextAlignmentTypeChart.Bottom;
				}
				else
				{
					y1 = top + addHeight;
					y2 = top + addHeight;
				}
			}

			ChartRender2007 chart = axis.Chart;
			SeriesCollectionRender2007 seriesCollection = chart.NSeriesInternal;

			TickLabelsRender2007 tickLabels = axis.TickLabelsInternal;

			ArrayList labels;
			ArrayList[] categories;
			// The X axis reads the first category set and any other axis reads the second.
			if (axis.AxisType == AxisTypeChart.X)
			{
				labels = chart.NSeriesInternal.CategoryLabelsInternal;
				categories = chart.NSeriesInternal.Categories;
			}
			else
			{
				labels = chart.NSeriesInternal.Category2LabelsInternal;
				categories = chart.NSeriesInternal.Categories2;
			}
			bool linked = false;
			if (tickLabels.LinkedSource && labels.Count > 0)
			{
				linked = true;
			}
			if (categories != null && categories.Length != 0 && labels.Count > 0)
			{
				linked = true;
			}

			HistogramHelper sx = chart._HistogramHelper;

			// xunit is the number of slots across the plot width. For 5 columns it is 5 when
			// between categories or with a data table. Otherwise it is 4, or 4.5 with IsAddUnit. A
			// single column would give 0, so it is raised to 1 to keep the division below finite.
			float xunit = 0;
			int count = sx.colCount;

			if (axis.AxisBetweenCategories || chart.IsDataTableShown)
			{
				xunit = count;
			}
			else
			{
				xunit = count - 1;

				if (xunit == 0)
				{
					xunit = 1;
				}

				if (axis.IsAddUnit) //For histogram.
				{
					xunit += 0.5f;
				}
			}

			double xunit1 = plotAreaRect.Width / (double)xunit;

			SizeF textSizeOfSubTicklabel = new SizeF(axis.TickMarkLabelWidthOfFirstRow, axis.TickMarkLabelHeightOfFirstRow);

			ArrayList rList = null;

			axis.InitAxisLabels(count);
			for (int ii = 0; ii < count; ii++)
			{
				// x1 is the slot's right edge, pulled back half a slot when columns sit on tick
				// marks. With xunit1 = 100 and ii = 2, x3 = 200 and x4 = 250 between categories,
				// or x3 = 150 and x4 = 200 on ticks. x4 is the slot centre and x3 is half a slot
				// before it.
				double x1 = (ii + 1) * xunit1;

				if ((!axis.AxisBetweenCategories) && (!axis.Chart.IsDataTableShown))
				{
					x1 -= xunit1 / 2;
				}

				float x2, x3, x4;

				if (!axis.IsPlotOrderReversed)
				{
					x2 = (float)(plotAreaRect.X + (ii + 1) * xunit1);
					x3 = (float)(plotAreaRect.X + x1 - xunit1);
					x4 = (float)(plotAreaRect.X + x1 - xunit1 / 2);
				}
				else
				{
					// The reversed plot order mirrors the same positions from the right edge of
					// the plot area.
					x2 = (float)(plotAreaRect.X + plotAreaRect.Width - (ii + 1) * xunit1);
					x3 = (float)(plotAreaRect.X + plotAreaRect.Width- x1);
					x4 = (float)(plotAreaRect.X + plotAreaRect.Width - x1 + xunit1 / 2);
				}

				int index = ii;
				if (rList != null)
				{
					index = ((ChartPointRender2007)rList[ii]).Index;
				}

				// Columns past maxPointsCount fall back to index 0 for format, colour and
				// wrap-size lookups.
				if (ii > maxPointsCount)
				{
					index = 0;
				}

				// The text always comes from CatNames. The labels list only supplies the source
				// format and culture flag used to pick the font colour.
				if (axis.TickMarkLabelPosition != TickLabelPositionChart.None && ii < axis.Scales.Count)
				{
					string theText = "";
					Color formatColor = tickLabels.FontColor;
					
					string soureFormat = "";
					bool isCulture = false;

					if (ii < labels.Count)
					{
						soureFormat = ((CategoryLabelRender2007)labels[index]).SourceFormat;
						isCulture = ((CategoryLabelRender2007)labels[index]).IsCulture;
					}
					
					theText = sx.CatNames[ii];

					axis.AxisLabels[ii] = theText;

					formatColor = DataLabelsHelperChart2007.GetFontColor(axis.Scales[index], soureFormat, formatColor, axis);
					
					float height = axis.TickMarkLabelHeightOfFirstRow;

					Size szPx = TextHelperChart2007.GetTextBorderSize(g, theText, tickLabels.Rotation, 
						tickLabels.Font, 
						textSizeOfSubTicklabel, 
						TextAlignmentTypeChart.Center,
						TextAlignmentTypeChart.Center, 
						tickLabels.VertType,
						chart.IsCallByPdf);

					// The box height shrinks to the measured text height when that is smaller than
					// the first-row height.
					if (szPx.Height < axis.TickMarkLabelHeightOfFirstRow)
					{
						height = szPx.Height;
					}
					
					// The box is first-row wide and centred on x3 + xunit1 / 2, the slot centre.
					RectangleF rectText = new RectangleF((float)(x3 + xunit1 / 2 - axis.TickMarkLabelWidthOfFirstRow / 2), 
						y1, 
						axis.TickMarkLabelWidthOfFirstRow, 
						height);

					bool isRTL = UtilDrawing.IsRTL(theText);
					ArrayList rDataFormats = UtilDrawing.GetArabicDataFormatRunList(theText, tickLabels.TextDirection, tickLabels.CellFont, false);

					// A non-Top vertical type draws stacked text centred on x4. Rotations of 0 or
					// ±90 draw into a computed box. Any other angle is rotated around (x4, y2).
					if (tickLabels.VertType != TextVerticalAlignmentType.Top)
					{
						TextAlignmentTypeChart alignvH = TextAlignmentTypeChart.Center;
						TextAlignmentTypeChart alignvV = TextAlignmentTypeChart.Center;

						Size szTmp = TextHelperChart2007.GetTextBorderSize(g, theText,
							tickLabels.Rotation,
							tickLabels.Font,
							rectText.Size,
                            alignvH, alignvV,
							tickLabels.VertType,
							chart.IsCallByPdf);

						TextHelperChart2007.RenderStackedText(g, theText, 
							tickLabels.Font, 
							formatColor, 
							x4 - (float) szTmp.Width / 2, 
							y1, 
							(float) szTmp.Width, 
							(float) szTmp.Height,
							tickLabels.VertType, axis.TickLabels.TextDirection, tickLabels.CellFont);
					}
					else if (tickLabels.Rotation == 0 || tickLabels.Rotation == 90 || tickLabels.Rotation == -90)
					{
						TextAlignmentTypeChart alignvH = TextAlignmentTypeChart.Center;
						TextAlignmentTypeChart alignvV = TextAlignmentTypeChart.Center;

						if (tickLabels.Rotation == 90 || tickLabels.Rotation == -90)
						{
							Size szTmp = TextHelperChart2007.GetTextBorderSize(g, theText, 
								tickLabels.Rotation, 
								tickLabels.Font, 
								rectText.Size,
                                alignvH, alignvV,
								tickLabels.VertType,
								chart.IsCallByPdf);
							// Width and height are swapped for the measurement because the text
							// runs vertically. For EMF output a zero measurement is replaced by
							// the bordered height and the font height.
							SizeF tmptextsize = UtilDrawing.MeasureString(g, chart.IsCallByPdf, theText, tickLabels.Font, new SizeF(rectText.Height, rectText.Width));
                            if ((chart.ImageOptions.ImageType == ImageType.Emf || chart.ImageOptions.ImageType == ImageType.OfficeCompatibleEmf)
                                && (tmptextsize.Width == 0 || tmptextsize.Height == 0))
                            {
                                tmptextsize = new SizeF(szTmp.Height, tickLabels.Font.Height);
                            }

                            RectangleF alignRect = new RectangleF(
								(float)(x3 + xunit1 / 2 - szTmp.Width / 2), y1,
								szTmp.Width, szTmp.Height);

							// This is true when the rotated box is at least twice as wide as one
							// text line, and then the vertical centring shift below is skipped.
							bool isLargerHeightThanWidth = szTmp.Width >= tmptextsize.Height * 2f;

							// For Low, the box is bottom-aligned to y2 and then moved down by half
							// the difference between its height and the text length.
							if (axis.TickMarkLabelPosition == TickLabelPositionChart.Low)
							{
								//对齐到下方
								alignRect.Y = y2 - szTmp.Height;

								alignRect.Y += (szTmp.Height - tmptextsize.Width) / 2f;
								
							}
							else
							{
								if (isLargerHeightThanWidth)
								{
									//居中对齐文本
								}
								else 
								{
									alignRect.Y -= (szTmp.Height - tmptextsize.Width) / 2;
								}

								// The box is kept at least 1 px above the bottom of the chart
								// area.
								if (alignRect.Bottom > (chart.ChartArea.Y + chart.ChartArea.Height) - 1)
								{
									alignRect.Y = (chart.ChartArea.Y + chart.ChartArea.Height) - 1 - alignRect.Height;
								}
							}
							
							// A box narrower than the text line is widened to the line height plus
							// 1.
							if (alignRect.Width < szTmp.Height && !isLargerHeightThanWidth)
							{
								alignRect.Width = tmptextsize.Height + 1;
							}
							
							FillAxis(axis, theText, alignRect);
							RenderExactLabel(g, alignRect, theText, 
								tickLabels.Rotation, 
								tickLabels.Font, 
								formatColor, 
								alignvH,
								alignvV);
						}
						else
						{
							alignvV = alignV;

							bool isX2 = false;

							RectangleF rect2 = new RectangleF(rectText.X, rectText.Y, rectText.Width, rectText.Height);
							// A positive precomputed wrap size for this index replaces the default
							// box size.
							if (axis.ScaleWrapSizes != null)
							{
								Size sz = axis.ScaleWrapSizes[index];
								if (sz.Width > 0 && sz.Height > 0)
								{
									rect2.Width = sz.Width;
									rect2.Height = sz.Height;
								}
							}

							FillAxis(axis, theText, rect2);
							
							// ccc is the box height in font lines, and below 1.5 it counts as a
							// single line. Such horizontal text gets the full slot width with the
							// same centre: a 60-wide box in a 100-wide slot moves 20 left and
							// becomes 100 wide.
							float ccc = ((float)rect2.Height) / tickLabels.Font.Height;

							if (tickLabels.Rotation == 0 && ccc < 1.5F && alignvH == TextAlignmentTypeChart.Center && xunit1 > rect2.Width)
							{
								rect2.X -= ((float)xunit1 - rect2.Width) / 2F;
								rect2.Width = (float) xunit1;
							}
							
							// When CellFont is a TextOptions, the label is drawn with a font built
							// from its Latin name, keeping the tick label font's size and style.
							Aspose.Cells.Drawing.Texts.TextOptions txtOpts = tickLabels.CellFont as Aspose.Cells.Drawing.Texts.TextOptions;
							if (txtOpts != null)
							{
								GlyphsFont font = new GlyphsFont(txtOpts.LatinName, tickLabels.Font.Size, tickLabels.Font.Style);
								RenderExactLabel(g, rect2, theText, tickLabels.Rotation, 
									font.GetGdiFont(true), 
									formatColor, 
									alignvH,
									alignvV);
							}
							else
							{
								RenderExactLabel(g, rect2, theText, tickLabels.Rotation, 
									tickLabels.Font, 
									formatColor, 
									alignvH,
									alignvV);
							}
						}

					}
					else
					{
						// The overload that takes tickLabels is used only when Arabic format runs
						// were found for the text.
						if (rDataFormats.Count == 0)
						{
							RenderAxisLabelByRotation(chart.Graphics, axis.Chart, theText, 
								new PointF(x4,y2),
								new SizeF(axis.TickMarkLabelWidthOfFirstRow, height),
								tickLabels.Rotation, tickLabels.Font, formatColor, axis.AxisPositionType);
						}
						else
						{
							RenderAxisLabelByRotation(chart.Graphics, axis.Chart, theText, 
								new PointF(x4,y2),
								new SizeF(axis.TickMarkLabelWidthOfFirstRow, height),
								tickLabels.Rotation, tickLabels.Font, formatColor, axis.AxisPositionType, tickLabels);
						}
					}
				}
			}
		}
	}
}
