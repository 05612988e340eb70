/*
 * Draws the axes of 3D charts: the value axis line with its labels and major and minor tick marks,
 * the category axis line with its labels, ticks and parent category labels, and labels rotated to
 * any angle. It also measures series-axis labels, and hides category and series labels when the
 * chart is seen from below. The value axis maps each scale onto the walls height and draws a tick
 * after each label. The category axis splits the axis into equal slots and chooses a label
 * rectangle for each slot from the axis slope, elevation and label position. Several methods read
 * values stored on the axis (TickMarkLabelWidth, TickMarkLabelHeight, OffsetPixel,
 * TickLabelSpacing), so these must be set before an axis is rendered; GetSeriesAxisLabelSize sets
 * them for the series axis.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing.Texts;
using System.Drawing;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Charts;
using Aspose.Cells.Rendering.Profile;
using Aspose.Cells.Drawing.Pml;
using Aspose.Cells.Rendering.MarkupRender;
using System.Drawing.Drawing2D;
using Aspose.Cells.Utility;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Rendering
{

	/// <summary>
	/// This class obtains Axis-Helper utility methods for Charting. 
	/// </summary>
	internal partial struct AxisHelperChart2007
	{
		/// <summary>
		/// Renders an axis label rotated by the given angle at the given position.
		/// </summary>
		/// <param name="chart"></param>
		[JavaThrows(true)]
		internal static void RenderAxisLabelByRotation(AbstractGraphics g, ChartRender2007 chart, string text, PointF transForm, SizeF layoutArea, int rotation, Font font, Color fontColor, AxisPositionTypeChart axisPositionType, TickLabelsRender2007 tickLabels)
		{
			// The translate and rotate calls below change the shared graphics object, so its state
			// is saved here and restored as the last step.
			GraphicsState gs = (GraphicsState)g.Save();

			Brush brush = new SolidBrush(fontColor);
			// Alignment is set on this format by the branch for each axis position, and the format
			// is disposed at the end.
			StringFormat format = new StringFormat(StringFormat.GenericTypographic);
			//Settings to display ellipsis
			format.Trimming = StringTrimming.EllipsisCharacter;

			StringFormat measureFormat = new StringFormat(StringFormat.GenericTypographic);
			// Measures the text unrotated, at its natural size, with a separate typographic format
			// that is disposed at once.
			SizeF size = g.MeasureString(text, font, transForm, 
				measureFormat);
			measureFormat.Dispose();

			//the final display text will be ellipsised or truncated
			//normally the layoutArea will be wideer than 'size',
			//and we should adjust the layoutArea to be fit for 'rotation'
			double angle = (Math.Abs(rotation) / 180.0) * Math.PI;
			// Horizontal extent of the text box after rotation, w·cos + h·sin. For example, a
			// 60×12 text at 30 degrees gives 60·0.866 + 12·0.5 ≈ 58.
			float width = (float)(size.Width * Math.Cos(angle) + size.Height * Math.Sin(angle));
			float extraWidth = 0;
			if (width <= layoutArea.Width)
			{
				extraWidth = size.Width;
			}
			//when   'size' is bigger than layoutArea though Ellipsis Truncate..
			else
			{
				extraWidth = (float)((layoutArea.Width - size.Height * Math.Sin(angle)) / Math.Cos(angle));
			}
			extraWidth = size.Width;

			//                            /----  
			//                         /   /
			//                      /     /
			// Visible area of 'l' =======   
			//The visible Width of 'l' is different with size.Width.
			//So if 'size' is for drawing and measuring 'l',then will lost its right part.
			//So we need consider only the widget shown in layoutArea and draw the string only.

			float delta = (float)(size.Height * Math.Sin(angle)) / 2;

			//at first,move the canvas to which point to draw
			g.TranslateTransform(transForm.X, transForm.Y);
			//then,rotate
			g.RotateTransform(-rotation);

			//But keep the height unchanged, because when rotation =90(-90), the area keep the same value.

			
			RectangleF drawRect = RectangleF.Empty;
            // Bottom axis: a positive rotation puts the rectangle to the left of the pivot (x from
            // -extraWidth to 0, Far alignment), so the text ends at the tick. A zero or negative
            // rotation puts it to the right, so the text starts there. The shift by delta moves
            // the pivot by half the rotated height.
            if (axisPositionType == AxisPositionTypeChart.Bottom)
            {
                if (rotation > 0)
                {
                    drawRect = new RectangleF(-extraWidth, 0, extraWidth,size.Height);
                    format.Alignment = StringAlignment.Far;
                    g.TranslateTransform(-delta, 0);

                }
                else
                {
                    drawRect = new RectangleF(0, 0, extraWidth, size.Height);
                    format.Alignment = StringAlignment.Near;
                    g.TranslateTransform( delta, 0);
                }
                // Moves the rectangle up by half its height so the text is vertically centred on
                // the pivot line.
                drawRect.Y -= (size.Height / 2);
            }
            else if (axisPositionType == AxisPositionTypeChart.Top)
            {
                // Top axis mirrors the bottom case: a negative rotation puts the text to the left
                // of the pivot.
                if (rotation < 0)
                {
                    drawRect = new RectangleF(-extraWidth, 0, extraWidth, size.Height);
                    format.Alignment = StringAlignment.Far;
                    g.TranslateTransform(-delta, 0);
                }
                else
                {
                    drawRect = new RectangleF(0, 0, extraWidth, size.Height);
                    format.Alignment = StringAlignment.Near;
                    g.TranslateTransform(delta, 0);
                }
                 drawRect.Y -= (size.Height / 2);

            }
            else if (axisPositionType == AxisPositionTypeChart.Left)
            {
                // Left axis: the text always ends at the pivot and is built already centred
                // vertically.
                drawRect = new RectangleF(-extraWidth, -size.Height / 2, extraWidth, size.Height);
                format.Alignment = StringAlignment.Far;
                g.TranslateTransform(-delta, 0);
            }
            else
            {
                // Any other position, such as a right axis, starts the text at the pivot.
                drawRect = new RectangleF(0, -size.Height / 2, extraWidth, size.Height);
                format.Alignment = StringAlignment.Near;
                g.TranslateTransform(delta, 0);
            }

			//to avoid miss drawing of 'l' and 'j' bottom, add a little  height padding
			drawRect.Height += 3;
			//add a little width to avoid lost symbol "g" e.g.
			drawRect.Width += 5;

			// The text is split into runs by direction and cell font, turned into rich characters
			// in the tick label font and colour, and laid out centred in drawRect within the
			// rotated coordinate space.
			bool isRightJustified = UtilDrawing.IsRTL(text);
			ArrayList runList = UtilDrawing.GetArabicDataFormatRunList(text, tickLabels.TextDirection, tickLabels.CellFont, false);

			TextAlignmentTypeChart hAlign = TextAlignmentTypeChart.Center;
			TextAlignmentTypeChart vAlign = TextAlignmentTypeChart.Center;
			RichCharactersCollection richCharactersCollection = new RichCharactersCollection();
			UtilDrawing.ToArabicRichText(runList, richCharactersCollection, tickLabels.Font, fontColor, new FontEffectChart());
			RichAlignmentChart richAlignment = new RichAlignmentChart();
			richAlignment.TextHorizontalAlignment = TextHelperChart2007.GetStringAlignment(hAlign);
			richAlignment.TextVerticalAlignment = TextHelperChart2007.GetStringAlignment(vAlign);
			RichTextChart rich = new RichTextChart(drawRect, richAlignment, richCharactersCollection, tickLabels.Font, isRightJustified, true);
			rich.TextOpt = tickLabels.CellFont as TextOptions;
			// Warnings raised during rendering go to the chart's image-options callback.
			// IsCallByPdf selects the PDF rendering path.
			rich.warningCallback = tickLabels.Axis.Chart.ImageOptions.WarningCallback;
			rich.Render(g, tickLabels.Axis.Chart.IsCallByPdf);

			brush.Dispose();
			format.Dispose();
			// Undoes the translation and rotation so later drawing uses the caller's transform.
			g.Restore(gs);
		}

		/// <summary>
		/// Sets position of TickMarkLabels to None.
		/// If CrossAt is the lowest value, sets position of other axis TickMarkLabels to None.
		/// </summary>
		/// <param name="chart"></param>
		internal static void SetCategoryOrSeriesTickLabelPosition(ChartRender2007 chart)
		{
			//When PlotArea Size Is Empty
			if (chart.PlotAreaInternal.IsEmptySize())
			{
				// With no plot area, the axes are left unchanged.
				return;
			}

			// Exact double comparison, so this is true only when CrossAt equals MinValue exactly.
			bool crossAtOnMinValue = false;
			if (chart.ValueAxisInternal.MinValue == chart.ValueAxisInternal.CrossAt)
			{
				crossAtOnMinValue = true;
			}

			// Changes are made only when elevation is negative, that is, when the chart is viewed
			// from below.
			if (chart.Elevation < 0)
			{
				// When the value axis crosses at its minimum, both the labels and the category and
				// series axes themselves are hidden.
				if (crossAtOnMinValue)
				{
					chart.CategoryAxisInternal.TickLabelPosition = TickLabelPositionTypeChart.None;
					chart.SeriesAxisInternal.TickLabelPosition = TickLabelPositionTypeChart.None;
					chart.CategoryAxisInternal.IsVisible = false;
					chart.SeriesAxisInternal.IsVisible = false;
				}
				else if (chart.CategoryAxisInternal.TickLabelPosition == TickLabelPositionTypeChart.Low 
                    || !chart.ValueAxisInternal.IsPlotOrderReversed)
				{
					// Here the labels are hidden but the axes stay visible. Labels are kept only
					// when the category labels are not Low and the value axis is reversed.
					chart.CategoryAxisInternal.TickLabelPosition = TickLabelPositionTypeChart.None;
					chart.SeriesAxisInternal.TickLabelPosition = TickLabelPositionTypeChart.None;
				}
			}
		}


		/// <summary>
		/// Calculates the size of the SeriesAxis Tick Mark Label.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="axis"></param>
		/// <param name="rect"></param>
		/// <returns></returns>
		internal static Size GetSeriesAxisLabelSize(AbstractGraphics g, AxisRender2007 axis, Rectangle rect)
		{			
			//Initializes Height And Width
			ArrayList scales = axis.Scales;
			// Returns a zero size and leaves the axis measurements untouched when labels are
			// hidden, there are no scales, or the chart is viewed from below.
			if (axis.TickLabelPosition == TickLabelPositionTypeChart.None ||
                scales.Count == 0 || axis.Chart.Elevation < 0)
			{
				return new Size(0, 0);
			}

			TickLabelsRender2007 tickLabels = axis.TickLabelsInternal;

			// OffsetPixel is the width of "a" times Offset divided by 250. For example, a width of
			// 8 and an Offset of 100 give 8·100/250 = 3.2 pixels. It is stored on the tick labels
			// and added when category labels are placed away from their axis.
			int ScaledownFactor = 250;
			//the number of labels per axis is not a constant.
			Size axisTextSize = TextHelperChart2007.GetTextBorderSize(axis.Chart.Graphics, "a", tickLabels.Rotation,
                tickLabels.Font, rect.Size, TextAlignmentTypeChart.Center,
                TextAlignmentTypeChart.Center, tickLabels.VertType, axis.Chart.IsCallByPdf);

			axis.TickLabelsInternal.OffsetPixel = (float)axisTextSize.Width * (float)axis.TickLabelsInternal.Offset / ScaledownFactor;

			
			SizeF testSize = new SizeF(0f, 0f);
			ChartRender2007 chart = axis.Chart;
            int num = scales.Count;

			// When both endpoints of the series axis share a Y value, the axis runs horizontally
			// (side view) and each label gets an equal share of its length.
			PointF[] axisPlotArea = Chart3DHelperChart2007.GetApexPointsOfSeriesAxis(chart);
			float gap = 0;
			//for 3d chart _ sideview 
			if (axisPlotArea[0].Y == axisPlotArea[1].Y)
			{
				// For example, endpoints at x 100 and 400 with 5 scales give 60 pixels per label.
				// At zero elevation, any width under 40 is raised to 40.
				testSize.Width = Math.Abs((axisPlotArea[1].X - axisPlotArea[0].X) / num);
			    if (chart.Elevation == 0 && testSize.Width < 40)
			    {
			        testSize.Width = 40f;
			    }

				// A horizontal series axis allows each label half the height of rect.
				testSize.Height = rect.Height * 0.5f;
			}
			else
			{
				// For a slanted axis, gap is the vertical distance per scale. Each label may be
				// gap × TickLabelSpacing tall and half the width of rect.
				gap = (float)Math.Abs((axisPlotArea[1].Y - axisPlotArea[0].Y)) / scales.Count;
				testSize.Width = rect.Width * 0.5f;
				testSize.Height = gap * axis.TickLabelSpacing;

				// With automatic spacing and unrotated labels, the spacing grows until the slot is
				// at least 85% of the height of "a", but never past the scale count. For example,
				// with gap 6 and a height of 14 the threshold is 11.9, so spacing stops at 2
				// (height 12). The new spacing is kept on the axis.
				if (axis.IsAutoTickLabelSpacing)
				{
                    while (testSize.Height < axisTextSize.Height*0.85f && axis.TickLabels.Rotation == 0
                        && axis.TickLabelSpacing < scales.Count)
					{
						axis.TickLabelSpacing++;
						testSize.Height = gap * axis.TickLabelSpacing;
					}
				}
			}




			int maxWid = 0;
			int maxHt = 0;

			// A fixed vertical rotation turns the text sideways, so the width and height of the
			// test box are swapped before measuring.
			if (tickLabels.AutoRotation == false && Math.Abs(tickLabels.Rotation) == 90)
			{
				float temp = testSize.Width;
				testSize.Width = testSize.Height;
				testSize.Height = temp;
			}
			// Each scale is formatted and measured in the test box. The largest width and the
			// largest height are kept separately, so they may come from different labels.
			for (int i = 0; i < scales.Count; i++)
			{

				//Registers YValue As String
				string yVal = "";

				yVal = FormatScale(axis, axis.Scales[i]);
				//Gets Size Of Label For This YValue
				Size yLabelSize = TextHelperChart2007.GetTextBorderSize(g, yVal,
                    tickLabels.Rotation, tickLabels.Font, testSize, TextAlignmentTypeChart.Center,
                    TextAlignmentTypeChart.Center, tickLabels.VertType, axis.Chart.IsCallByPdf);

				//Keeps The Largest Width And Height
				if (yLabelSize.Width > maxWid)
				{
					maxWid = yLabelSize.Width;
				}
				if (yLabelSize.Height > maxHt)
				{
					maxHt = yLabelSize.Height;
				}
			}

			// Kept on the axis so later layout and rendering can size each label rectangle.
			axis.TickMarkLabelWidth = maxWid;
			axis.TickMarkLabelHeight = maxHt;

			//Takes max Width For Largest-Sized Label
			return new Size(maxWid, maxHt);
		}

		/// <summary>
		/// Plots Axis with 3D setting.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="axis"></param>
		internal static void RenderValueAxis3D(AbstractGraphics g, AxisRender2007 axis)
		{
			//When PlotArea Size Is Empty
			if (axis.Chart.PlotAreaInternal.IsEmptySize())
			{
				// With no plot area, nothing is drawn.
				return;
			}

			ChartRender2007 chart = axis.Chart;

			ChartTypeChart chartType = chart.Type;
			WallsRender2007 walls = chart.WallsInternal;

			// The axis line rises from the apex point straight up by the walls height.
			PointF axisApexPoint = Chart3DHelperChart2007.GetApexPointOfYAxis(chart.CategoryAxisInternal, false);
			axis.AxisLineInternal.Paint(axisApexPoint.X, axisApexPoint.Y, axisApexPoint.X, axisApexPoint.Y - walls.Height);

			PointF origin = Chart3DHelperChart2007.GetApexPointOfYAxisLabels(chart);

			TickLabelsRender2007 tickLabels = axis.TickLabelsInternal;

			ArrayList scales = axis.Scales;

			// The first point of the first series supplies the number format and culture flag used
			// for source-linked labels. Without such a point, the format is empty and culture
			// defaults to true.
			SeriesRender2007 series = chart.NSeriesInternal.GetInternalSeries(0);
			ChartPointRender2007 cPoint = series.PointsInternal.getInternalChartPoint(0);

			string yVal = cPoint != null ? cPoint.YFormat : "";
			bool yValCulture = cPoint != null ? cPoint.YValueIsCulture : true;
			bool isSourceLinked = false;
			if (tickLabels.LinkedSource && cPoint != null)
			{
				isSourceLinked = true;
			}

			// Xlabels is the left edge of each label box. When the label origin lies right of the
			// walls centre, labels go to the right, left-aligned, past the tick length and text
			// span. Otherwise the box ends left of the origin. For example, origin 50, label width
			// 30, tick 5 and span 3 give 12.
			float Xlabels = 0; //total,min,max height of category labels
			TextAlignmentTypeChart hAlignType = TextAlignmentTypeChart.Right;
			if (origin.X > chart.WallsInternal.xCenter)
			{
				hAlignType = TextAlignmentTypeChart.Left;
				Xlabels = origin.X;
				Xlabels += axis.MajorTickLength;
				Xlabels += axis.TextSpan;
			}
			else
			{
				Xlabels = origin.X - axis.TickMarkLabelWidth;
				Xlabels -= axis.MajorTickLength;
				Xlabels -= axis.TextSpan;
			}

			//if LogarithmicScale is true
			double max = axis.IsLogarithmic ? axis.GetLogValue(axis.MaxValue) : axis.MaxValue;
			double min = axis.IsLogarithmic ? axis.GetLogValue(axis.MinValue) : axis.MinValue;
			double majorUnit = axis.IsLogarithmic ? axis.GetLogValue(axis.MajorUnit) : axis.MajorUnit;

			// Sizes the AxisLabels array to one entry per scale. Only the scales drawn below have
			// their entry filled.
			axis.InitAxisLabels(axis.Scales.Count);
			for (int i = 0; i < axis.Scales.Count; i++)
			{
				double yLabel = (double)scales[i];
				double y = axis.IsLogarithmic ? axis.GetPowerValue(yLabel) : yLabel;

				//Value Axis
				//Skips scales that are not a major unit apart from their neighbour
				if (i - 1 > 0)
				{
					if ((Math.Abs(UtilDrawing.Reduce2Double(majorUnit,
                        Math.Abs(UtilDrawing.Reduce2Double(Convert.ToDouble(scales[i]), Convert.ToDouble(scales[i - 1]))))) / majorUnit) > minErrorValue)
					{
						continue;
					}
				}
				else if (i + 1 < scales.Count)
				{
					if ((Math.Abs(UtilDrawing.Reduce2Double(majorUnit,
						Math.Abs(UtilDrawing.Reduce2Double(Convert.ToDouble(scales[i]), Convert.ToDouble(scales[i + 1]))))) / majorUnit) > minErrorValue)
					{
						continue;
					}
				}

				//Sets Current YPosition To Minumum Upperly Point Of Tick Location
				float Ylabels = (float)((yLabel - min) / (max - min) * chart.WallsInternal.Height);
				// The position is the scale's fraction of the range times the walls height. For
				// example, min 0, max 100, scale 25 and height 200 give 50 pixels. It is measured
				// up from the axis base, or down from the walls top when the axis is reversed.
				if (!axis.IsPlotOrderReversed)
				{
					Ylabels = axisApexPoint.Y - Ylabels;
				}
				else
				{
					Ylabels = origin.Y - walls.Height + Ylabels;
				}

				//to Determine whether indicate the axis labels
				if (axis.TickLabelPosition != TickLabelPositionTypeChart.None)
				{
					// Percent axes use "0%" as the format for linked labels and skip display-unit
					// scaling. Other values are multiplied by 10 raised to GetDisplayUnitLog, so,
					// for instance, -3 turns 5000 into 5. Log axes are not scaled.
					if (axis.IsPercent)
						yVal = "0%";
					else
						//No display unit multiplier for logarithmic scaling
						y = axis.IsLogarithmic ? y : y * Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog());

					string scaleStr = "";
					Color labelFontColor = tickLabels.FontColor;
					// Source-linked labels use the first point's format, culture and the 1904 date
					// setting, and take their colour from that format. Unlinked labels use the
					// axis's own format.
					if (isSourceLinked == true)
					{
						scaleStr = DataLabelsHelperChart2007.FormatScale(
                            chart.FormatRelInfo, y, yVal, yValCulture, chart.IsDate1904);

						//Get FontColor For This Cell
						labelFontColor = DataLabelsHelperChart2007.GetFontColor(y, yVal, labelFontColor, axis);
					}
					else
					{
						scaleStr = FormatScale(axis, y);
						//High-Low Labels
						labelFontColor = DataLabelsHelperChart2007.GetFontColor(y, tickLabels.Format, labelFontColor, axis);
					}

					// The label box is centred vertically on the tick's Y position.
					RectangleF labelText = new RectangleF(Xlabels,
						Ylabels - axis.TickMarkLabelHeight / 2f, axis.TickMarkLabelWidth, axis.TickMarkLabelHeight);

					Rectangle rect = Rectangle.Round(labelText);

					RenderLabel(g, rect, scaleStr,
                        tickLabels.Rotation, tickLabels.CellFont as TextOptions, tickLabels.Font, labelFontColor,
                        hAlignType, TextAlignmentTypeChart.Center, StringFormat.GenericTypographic, chart.IsCallByPdf);

					axis.AxisLabels[i] = scaleStr;
				}

				// The major tick is drawn for every scale kept above, even when labels are hidden.
				RenderValueAxisMajorTicks(g, axis, axisApexPoint.X, Ylabels);
			}

			// Minor ticks cover the whole walls height, from the top of the axis to its base.
			RenderValueAxisMinorTicks(g, axis, axisApexPoint.X,
                axisApexPoint.Y - walls.Height, axisApexPoint.Y);
		}

		static void RenderValueAxisMajorTicks(AbstractGraphics g, AxisRender2007 axis, float x, float y)
		{
			// No major ticks are drawn when the mark type is None or the axis line is hidden.
			if (axis.MajorTickMark == TickMarkTypeChart.None || !axis.AxisLineInternal.IsVisible)
				return;

			ChartRender2007 chart = axis.Chart;
			WallsRender2007 walls = chart.WallsInternal;

			bool inside = false, outside = false;
			// Inside ticks extend right of the line and outside ticks extend left. When the axis
			// is right of the walls centre the two are swapped, so inside still points toward the
			// plot. Cross draws both. Any other mark type draws nothing.
			switch (axis.MajorTickMark)
			{
				case TickMarkTypeChart.Inside:
					inside = true;
					//for ValueLabel is right to left
					if (x > chart.WallsInternal.xCenter)
					{
						inside = false;
						outside = true;
					}
					break;
				case TickMarkTypeChart.Outside:
					outside = true;
					//for ValueLabel is right to left
					if (x > chart.WallsInternal.xCenter)
					{
						outside = false;
						inside = true;
					}
					break;
				case TickMarkTypeChart.Cross:
					inside = outside = true;
					break;
			}


			if (inside)
			{
				axis.AxisLineInternal.Paint(x, y, x + axis.MajorTickLength, y);
			}
			if (outside)
			{
				axis.AxisLineInternal.Paint(x - axis.MajorTickLength, y, x, y);
			}
		}

		static void RenderValueAxisMinorTicks(AbstractGraphics g, AxisRender2007 axis, float x, float y0, float y1)
		{
			// No minor ticks are drawn when the mark type is None or the axis line is hidden.
			if (axis.MinorTickMark == TickMarkTypeChart.None || !axis.AxisLineInternal.IsVisible)
				return;

			ChartRender2007 chart = axis.Chart;
			WallsRender2007 walls = chart.WallsInternal;

			bool inside = false, outside = false;
			// Uses the same inside and outside choice as the major ticks, including the swap for
			// an axis right of the walls centre.
			switch (axis.MinorTickMark)
			{
				case TickMarkTypeChart.Inside:
					inside = true;
					//for ValueLabel is right to left
					if (x > chart.WallsInternal.xCenter)
					{
						inside = false;
						outside = true;
					}
					break;
				case TickMarkTypeChart.Outside:
					outside = true;
					//for ValueLabel is right to left
					if (x > chart.WallsInternal.xCenter)
					{
						outside = false;
						inside = true;
					}
					break;
				case TickMarkTypeChart.Cross:
					inside = outside = true;
					break;
			}

			float y;
			// Pixel step between minor ticks: MinorUnit over the raw value range, times the pixel
			// span. For example, a minor unit of 5 on 0–100 over 200 pixels gives 10 pixels.
			float dy = (float)(axis.MinorUnit / (axis.MaxValue - axis.MinValue) * (y1 - y0));
			// A normal axis starts at the base (y1) and steps upward. A reversed axis starts at
			// the top (y0) and steps down.
			if (!axis.IsPlotOrderReversed)
			{
				y = y1;
				dy = -dy;
			}
			else
			{
				y = y0;
			}

			float yy = y;
			// The do-while draws the first tick before testing the bounds, then continues while yy
			// stays within [y0, y1].
			do
			{
				if (inside)
				{
					axis.AxisLineInternal.Paint(x, yy, x + axis.MinorTickLength, yy);
				}
				if (outside)
				{
					axis.AxisLineInternal.Paint(x - axis.MinorTickLength, yy, x, yy);
				}

				yy += dy;
			}
			while (y0 <= yy && yy <= y1);
		}

		/// <summary>
		/// Plots 3d Category Axis.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="axis"></param>
		/// <param name="maxPointsCount"></param>
		/// <param name="plotAreaRect"> </param>
		/// <param name="isDisplayAxisSameAsBar"></param>
		internal static void RenderCategoryAxis3D(AbstractGraphics g, AxisRender2007 axis, 
			int maxPointsCount, Rectangle plotAreaRect, bool isDisplayAxisSameAsBar)
		{

			//When PlotArea Size Is Empty
			if (axis.Chart.PlotAreaInternal.IsEmptySize())
			{
				// With no plot area, nothing is drawn.
				return;
			}

			//----------------------------------------------------------------------------------------------------

			if (axis.CategoryType == CategoryTypeChart.TimeScale)
			{
				// Time-scale category axes are drawn by their own method, and nothing below
				// applies.
				RenderTimeCategoryAxis3D(g, axis);
				return;
			}

			ChartRender2007 chart = axis.Chart;
			WallsRender2007 walls = chart.WallsInternal;

			// Screen endpoints of the category axis. Index 0 is the start, and labels are laid out
			// from it.
			PointF[] xAxis = Chart3DHelperChart2007.GetApexPointsOfXAxis(chart);

			AxisRender2007 ValueAxis = chart.ValueAxisInternal;
			double LogMaxValue = ValueAxis.LogMaxValue;
			double LogMinValue = ValueAxis.LogMinValue;
			double LogCrossAt = ValueAxis.LogCrossAt;

			bool IsMaxMinCross = false;
			// Exact comparison, true only when the value axis crosses exactly at its minimum.
			if (ValueAxis.MinValue == ValueAxis.CrossAt) { IsMaxMinCross = true; }

			//LogCrossAt should different with LogMinValue
			if (ValueAxis.IsPlotOrderReversed) { LogCrossAt = LogMaxValue - LogCrossAt; }
			else { LogCrossAt = LogCrossAt - LogMinValue; }

			//?position Y axis of CATEGORY AXIS to IsMaxMinCross
			int tempHeight = (int)(LogCrossAt / (LogMaxValue - LogMinValue) * chart.WallsInternal.Height);


			// tempHeight is the crossing point's pixel height above the axis base: its distance
			// from the log minimum (or from the log maximum when reversed) over the log range,
			// times the walls height, truncated. For example, range 0–100, cross 25 and height 200
			// give 50. A nonzero height adds a line at the crossing, and the base line is drawn
			// only when the chart is not viewed from below.
			if (tempHeight != 0)
			{
				axis.AxisLineInternal.Paint(xAxis[0].X, xAxis[0].Y - tempHeight, xAxis[1].X, xAxis[1].Y - tempHeight);
			}

			if (chart.Elevation >= 0)
			{
				axis.AxisLineInternal.Paint(xAxis[0].X, xAxis[0].Y, xAxis[1].X, xAxis[1].Y);
			}

			// Only NextToAxis labels follow the crossing line. Other positions keep them at the
			// axis base.
			if (axis.TickLabelPosition == TickLabelPositionTypeChart.NextToAxis)
			{
				xAxis[0].Y -= tempHeight;
				xAxis[1].Y -= tempHeight;
			}

			//----------------------------------------------------------------------------------------------------

			//to print the 'axisLabel'
			SeriesCollectionRender2007 nSeries = chart.NSeriesInternal;
			TickLabelsRender2007 tickLabels = axis.TickLabelsInternal;

			ArrayList labels = chart.NSeriesInternal.CategoryLabelsInternal;


			// Labels sit OffsetPixel away from the axis, plus both tick lengths when labels are
			// shown.
			float offset = axis.TickLabelsInternal.OffsetPixel;
			if (axis.TickLabelPosition != TickLabelPositionTypeChart.None)
			{
				offset += axis.MajorTickLength + axis.MinorTickLength;
			}

			// Between categories (or with a data table), each point owns a slot, so the axis is
			// split into maxPointsCount parts. On ticks, it is split into one part fewer, never
			// below 1. For example, 5 points give 5 slots or 4 intervals, and a single point gives
			// 1.
			bool tickLabelIsBetweenCategories = axis.AxisBetweenCategories || chart.IsDataTableShown;

			int plotCatCount=0;
			if (tickLabelIsBetweenCategories)
			{
				plotCatCount = maxPointsCount;
			}
			else
			{
				plotCatCount = maxPointsCount - 1;
				if (plotCatCount == 0)
				{
					plotCatCount = 1;
				}
			}

			// Despite its name, tan_a holds the axis angle from the horizontal in radians: the
			// arctangent of the slope, or π/2 for a vertical axis. It chooses between the shallow
			// layout (45 degrees or less) and the steep layout.
			double tan_a = xAxis[1].X == xAxis[0].X
				? Math.PI / 2
				: Math.Atan(Math.Abs((xAxis[0].Y - xAxis[1].Y) / (xAxis[1].X - xAxis[0].X)));

			double degree = 180 * tan_a / Math.PI;
			
			

			// Per-slot step along the axis. For example, from (100,300) to (400,300) with 5 slots
			// it is 60 in X and 0 in Y.
			float deltaX = (float)(xAxis[1].X - xAxis[0].X) / plotCatCount;
			float deltaY = (float)(xAxis[1].Y - xAxis[0].Y) / plotCatCount;

			PointF tickPos = PointF.Empty;

			//AxisLabel(CategoryAxis.TickLabels) is not similar with AxisText(CategoryAxis.Title)
			axis.InitAxisLabels(maxPointsCount);
			// Loops over the slots. A reversed axis reads the scales from the end, so slot 0 shows
			// the last category.
			for (int i = 0; i < maxPointsCount; i++)
			{

				int pointIndex = i;
				if (axis.IsPlotOrderReversed)
				{
					pointIndex = maxPointsCount - 1 - i;
				}

				string displayText = "";
				Color labelFontColor = tickLabels.FontColor;
				// Text comes from the axis format. When labels are linked to the source and
				// category labels exist, the label's own source format and culture are used,
				// falling back to an empty format and false when there are fewer labels than
				// scales.
				if (pointIndex < axis.Scales.Count)
				{
					displayText = FormatScale(axis, axis.Scales[pointIndex]);
					labelFontColor = DataLabelsHelperChart2007.GetFontColor(axis.Scales[pointIndex], tickLabels.Format,
                        labelFontColor, axis);
					if (tickLabels.LinkedSource != false && labels.Count > 0)
					{
						string fmt = "";
						bool isCulture = false;
						fmt = (pointIndex < labels.Count ? ((CategoryLabelRender2007)(labels[pointIndex])).SourceFormat : "");
						isCulture = (pointIndex < labels.Count ? ((CategoryLabelRender2007)(labels[pointIndex])).IsCulture : false);
						displayText = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo,
							axis.Scales[pointIndex], fmt, isCulture, chart.IsDate1904);
						//Get FontColor For This Cell
						labelFontColor = DataLabelsHelperChart2007.GetFontColor(axis.Scales[pointIndex], fmt, labelFontColor, axis);
					}
				}

				//Adds It To Node
				axis.AxisLabels[i] = displayText;

				//Checks If It Has To Be Rendered
				if (axis.TickLabelPosition != TickLabelPositionTypeChart.None && pointIndex % axis.TickLabelSpacing == 0)
				{

                    RectangleF renderRect = new RectangleF(0, 0, 0, 0);
					bool isOneRect = false;
					// Layout depends on between-categories versus on-tick, and on a normal view
					// versus a view from below with NextToAxis and no crossing at the minimum.
					// When neither elevation case matches, renderRect stays empty.
					if (tickLabelIsBetweenCategories)
					{
						if (chart.Elevation >= 0)
						{
							//2Dchart-like
							if (xAxis[0].Y == xAxis[1].Y)
							{
								//horizontal
								renderRect.X = deltaX < 0 ? xAxis[0].X + (i + 1) * deltaX : xAxis[0].X + i * deltaX;

								renderRect.Y = xAxis[0].Y + offset;
								renderRect.Width = Math.Abs(deltaX * axis.TickLabelSpacing);
								renderRect.Height = axis.TickMarkLabelHeightOfFirstRow;
								isOneRect = true;

								tickPos.X = deltaX < 0 ? renderRect.X
									- deltaX / 2 : renderRect.X + deltaX / 2;
								tickPos.Y = renderRect.Y;
							}
							else
							{
								//angle
								if (tan_a <= Math.PI / 4)
								{
									// Shallow axis: the rectangle covers the slot horizontally,
									// starting at the slot's lower end.
									renderRect.X = deltaX < 0 ? xAxis[0].X + (i + 1) * deltaX : xAxis[0].X
										+ i * deltaX;

									renderRect.Y = deltaY > 0 ? xAxis[0].Y + (i + 1) * deltaY : xAxis[0].Y
										+ i * deltaY;

									renderRect.Width = Math.Abs(deltaX);
									renderRect.Height = axis.TickMarkLabelHeightOfFirstRow;
								}
								else
								{
									// Steep axis: the label sits beside the slot, pushed out by
									// offset·sin(angle). It goes to the right when dx·dy ≤ 0 and
									// otherwise to the left by a full label width.
									renderRect.X = deltaY > 0 ? xAxis[0].X + i * deltaX : xAxis[0].X + (i + 1) * deltaX;

									renderRect.X = deltaX * deltaY <= 0 ?
										renderRect.X + offset * (float)Math.Sin(tan_a) : renderRect.X
										- offset * (float)Math.Sin(tan_a) - axis.TickMarkLabelWidthOfFirstRow;

									renderRect.Y = deltaY > 0 ? xAxis[0].Y + i * deltaY : xAxis[0].Y + (i + 1) * deltaY;
									// Centres the label vertically in the slot, scaled by the sine
									// of the axis angle.
									renderRect.Y += (Math.Abs(deltaY) - axis.TickMarkLabelHeightOfFirstRow) * (float)Math.Sin(tan_a) / 2;
									renderRect.Width = axis.TickMarkLabelWidthOfFirstRow;
									renderRect.Height = axis.TickMarkLabelHeightOfFirstRow;
								}
							}
						}
						else if (chart.Elevation < 0 && !IsMaxMinCross && (axis.TickLabelPosition == TickLabelPositionTypeChart.NextToAxis))
						{
							//2Dchart-like
							if (xAxis[0].Y == xAxis[1].Y)
							{
								//horizontal
								renderRect.X = deltaX > 0 ? xAxis[0].X + (i) * deltaX : xAxis[0].X + (i + 1) * deltaX;

								// Seen from below, labels go above the axis line: one label height
								// plus the offset up.
								renderRect.Y = xAxis[0].Y - axis.TickMarkLabelHeightOfFirstRow - offset;
								renderRect.Width = Math.Abs(deltaX);
								renderRect.Height = axis.TickMarkLabelHeightOfFirstRow;
							}
							else
							{
								//angle
								if (tan_a <= Math.PI / 4)
								{
									renderRect.X = deltaX < 0 ? xAxis[0].X + (i + 1) * deltaX : xAxis[0].X
										+ i * deltaX;

									renderRect.Y = deltaY < 0 ? xAxis[0].Y + (i + 1) * deltaY : xAxis[0].Y
										+ i * deltaY;

									// Lifts the label above the slot by its height so it sits over
									// the axis.
									renderRect.Y -= axis.TickMarkLabelHeightOfFirstRow;
									renderRect.Width = Math.Abs(deltaX);
									renderRect.Height = axis.TickMarkLabelHeightOfFirstRow;
								}
								else
								{
									renderRect.X = deltaY < 0 ? xAxis[0].X + i * deltaX : xAxis[0].X + (i + 1) * deltaX;

									renderRect.X = deltaX * deltaY >= 0 ?
										renderRect.X + offset * (float)Math.Sin(tan_a) : renderRect.X
										- offset * (float)Math.Sin(tan_a) - axis.TickMarkLabelWidthOfFirstRow;

									renderRect.Y = deltaY < 0 ? xAxis[0].Y + i * deltaY : xAxis[0].Y + (i + 1) * deltaY;
									// Centres in the slot as in the normal view, but upward, then
									// lifts by one label height.
									renderRect.Y -= (Math.Abs(deltaY) - axis.TickMarkLabelHeightOfFirstRow) * (float)Math.Sin(tan_a) / 2;
									renderRect.Y -= axis.TickMarkLabelHeightOfFirstRow;
									renderRect.Width = axis.TickMarkLabelWidthOfFirstRow;
									renderRect.Height = axis.TickMarkLabelHeightOfFirstRow;
								}

							}
						}
					}
					else
					{
						if (chart.Elevation >= 0)
						{
							//2Dchart-like
							if (xAxis[0].Y == xAxis[1].Y)
							{
								//left-right
								float width = axis.TickMarkLabelWidthOfFirstRow;
								// On-tick labels are centred on the tick at x0+i·dx. For example,
								// x0 100, dx 75, i 2 and width 40 give 100+150-20 = 230.
								renderRect.X = xAxis[0].X + i * deltaX - width / 2;

								renderRect.Y = xAxis[0].Y + offset;
								renderRect.Width = width;
								renderRect.Height = axis.TickMarkLabelHeightOfFirstRow;
							}
							else
							{
								//angle
								if (tan_a <= Math.PI / 4)
								{
									// Shallow axis: a slot-wide label centred on the tick and
									// placed offset below it.
									renderRect.X = xAxis[0].X + i * deltaX - Math.Abs(deltaX) / 2;

									renderRect.Y = xAxis[0].Y + i * deltaY + offset;

									renderRect.Width = Math.Abs(deltaX);
									renderRect.Height = axis.TickMarkLabelHeightOfFirstRow;
								}
								else
								{
									//right-top
									renderRect.X = xAxis[0].X + i * deltaX;

									renderRect.X = deltaX * deltaY <= 0 ?
										renderRect.X + offset * (float)Math.Sin(tan_a) : renderRect.X
										- offset * (float)Math.Sin(tan_a) - axis.TickMarkLabelWidthOfFirstRow;

									renderRect.Y = xAxis[0].Y + i * deltaY;
									renderRect.Y -= axis.TickMarkLabelHeightOfFirstRow / 2f;
									renderRect.Width = axis.TickMarkLabelWidthOfFirstRow;
									renderRect.Height = axis.TickMarkLabelHeightOfFirstRow;
								}

							}
						}
						else if (chart.Elevation < 0 && !IsMaxMinCross && (axis.TickLabelPosition == TickLabelPositionTypeChart.NextToAxis))
						{
							//2Dchart-like
							if (xAxis[0].Y == xAxis[1].Y)
							{
								//left-right
								renderRect.X = deltaX > 0 ?
									xAxis[0].X + i * deltaX - deltaX / 2 : xAxis[0].X + i * deltaX + deltaX / 2;

								renderRect.Y = xAxis[0].Y - axis.TickMarkLabelHeightOfFirstRow - offset;
								renderRect.Width = Math.Abs(deltaX);
								renderRect.Height = axis.TickMarkLabelHeightOfFirstRow;
							}
							else
							{
								//angle
								if (tan_a <= Math.PI / 4)
								{
									// Shallow axis seen from below: centred on the tick, one label
									// height plus the offset above it.
									renderRect.X = xAxis[0].X + i * deltaX - Math.Abs(deltaX) / 2;

									renderRect.Y = xAxis[0].Y + i * deltaY;
									renderRect.Y -= axis.TickMarkLabelHeightOfFirstRow + offset;

									renderRect.Width = Math.Abs(deltaX);
									renderRect.Height = axis.TickMarkLabelHeightOfFirstRow;
								}
								else
								{
									//right-top
									renderRect.X = xAxis[0].X + i * deltaX;

									renderRect.X = deltaX * deltaY >= 0 ?
										renderRect.X + offset * (float)Math.Sin(tan_a) :
										renderRect.X - offset * (float)Math.Sin(tan_a) - axis.TickMarkLabelWidthOfFirstRow;

									renderRect.Y = xAxis[0].Y + i * deltaY;
									renderRect.Y -= axis.TickMarkLabelHeightOfFirstRow / 2f;
									renderRect.Width = axis.TickMarkLabelWidthOfFirstRow;
									renderRect.Height = axis.TickMarkLabelHeightOfFirstRow;
								}
							}
						}
					}

                    // Labels default to centred alignment. The plain path below may change the
                    // vertical setting.
                    TextAlignmentTypeChart hAlign = TextAlignmentTypeChart.Center;
                    TextAlignmentTypeChart vAlign = TextAlignmentTypeChart.Center;

                    bool isRightJustified = UtilDrawing.IsRTL(displayText);
					ArrayList runList = UtilDrawing.GetArabicDataFormatRunList(displayText, tickLabels.TextDirection, tickLabels.CellFont, false);

					//when there are superscript or subscript formattings, should render them.
					if (runList.Count > 0 && (Math.Abs(tickLabels.Rotation) == 90 || tickLabels.Rotation == 0))
					{
						GraphicsState state = g.Save();
						RectangleF drawRect = renderRect;
						//when the rotation is 90, it means vertical style;
						//but here I need also consider "Mirror 90" style
						//so I use tickLabels.Rotation to replace here.
						if (tickLabels.Rotation != 0)
						{
							float tx = drawRect.X + drawRect.Width / 2;
							float ty = drawRect.Y + drawRect.Height / 2;
							// For a vertical label, the box is rebuilt around its centre with
							// width and height swapped, then rotated. For example, a 40×20 box
							// becomes (-10, -20, 20, 40) in the rotated space.
							drawRect = new RectangleF(-drawRect.Height / 2, -drawRect.Width / 2, drawRect.Height, drawRect.Width);
							g.TranslateTransform(tx, ty);
							g.RotateTransform(-tickLabels.Rotation);
						}

						RichCharactersCollection richCharactersCollection = new RichCharactersCollection();
						UtilDrawing.ToArabicRichText(runList, richCharactersCollection, tickLabels.Font, labelFontColor, new FontEffectChart());
						RichAlignmentChart richAlignment = new RichAlignmentChart();
						richAlignment.TextHorizontalAlignment = TextHelperChart2007.GetStringAlignment(hAlign);
						richAlignment.TextVerticalAlignment = TextHelperChart2007.GetStringAlignment(vAlign);
						RichTextChart rich = new RichTextChart(drawRect, richAlignment, richCharactersCollection, tickLabels.Font, isRightJustified, true);
						rich.TextOpt = tickLabels.CellFont as TextOptions;
						rich.warningCallback = chart.ImageOptions.WarningCallback;
						rich.Render(g, chart.IsCallByPdf);
						g.Restore(state);
						continue;
					}

					// Stacked text is measured in the box and then drawn from its top-left corner.
					if (tickLabels.VertType != MarkupAlignmentTypeChart.None)
                    {
                        Size innerSize = TextHelperChart2007.GetTextBorderSize(
                            g, displayText, tickLabels.Rotation, tickLabels.Font,
                             renderRect.Size, hAlign, vAlign, tickLabels.VertType, chart.IsCallByPdf);
                        TextHelperChart2007.RenderStackedText(g, displayText, tickLabels.Font,
                            labelFontColor, renderRect.X, renderRect.Y, innerSize.Width, innerSize.Height,
                            tickLabels.VertType, axis.TickLabels.TextDirection, tickLabels.CellFont);
                    }
                    else if (tickLabels.Rotation != 0 && tickLabels.Rotation != 90 && tickLabels.Rotation != -90 
                        && isOneRect)
					{
						//2D chart will adjust pivot location, here 3D Chart reserves locations.
						//because 3D label locations are complex. we cannot simply reverse the computing process.
						if (runList.Count == 0)
						{
							RenderAxisLabelByRotation(g, axis.Chart, displayText, tickPos, new SizeF(axis.TickMarkLabelWidthOfFirstRow,
                                axis.TickMarkLabelHeightOfFirstRow), tickLabels.Rotation, tickLabels.Font, labelFontColor, axis.AxisPositionType);
						}
						else
						{
							RenderAxisLabelByRotation(g, axis.Chart, displayText, tickPos, new SizeF(axis.TickMarkLabelWidthOfFirstRow,
                                axis.TickMarkLabelHeightOfFirstRow), tickLabels.Rotation, tickLabels.Font, labelFontColor, axis.AxisPositionType, tickLabels);
						}
					}
					else
					{
						if (tickLabels.Rotation == 0)
						{
							// Unrotated labels align to the top when TickMarkLabelPosition is 1
							// and to the bottom when it is 0. Other values keep them centred.
							if (axis.TickMarkLabelPosition == 1)
							{
								vAlign = TextAlignmentTypeChart.Top;
							}
							else if (axis.TickMarkLabelPosition == 0)
							{
								vAlign = TextAlignmentTypeChart.Bottom;
							}
						}
						// The height is replaced by the measured text height before drawing.
						renderRect.Height = TextHelperChart2007.GetTextBorderSize(g, displayText, tickLabels.Rotation, tickLabels.Font,
                             renderRect.Size, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, tickLabels.VertType, chart.IsCallByPdf).Height;
                        RenderLabel(g, Rectangle.Round(renderRect), displayText, tickLabels.Rotation, tickLabels.CellFont as TextOptions, tickLabels.Font,
							labelFontColor, hAlign, vAlign, StringFormat.GenericTypographic, chart.IsCallByPdf);
					}
				}
			}

			// Ticks are drawn after all labels, at the crossing height.
			Render3DCategoryAxisTicks(g, axis, tempHeight, maxPointsCount, 0, true);

			ArrayList[] categoryList = chart.NSeriesInternal.Categories;
			bool isPlotOrderReversed = chart.ValueAxisInternal.IsPlotOrderReversed;

			float nextLevelSubCategotyBeginY = xAxis[0].Y;
			TextAlignmentTypeChart vAlignParent = TextAlignmentTypeChart.Top;
			// Parent (multi-level) category labels are handled only when category levels and
			// labels exist and labels are shown.
			if (categoryList != null && categoryList.Length > 0 && labels.Count > 0 && axis.TickLabelPosition != TickLabelPositionTypeChart.None)
			{
				IList items = categoryList[0];
				CategoryLabelRender2007 item = (CategoryLabelRender2007)items[0];
				string s = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, item.LabelValue, item.SourceFormat, item.IsCulture, chart.IsDate1904);
				Size borderSize = TextHelperChart2007.GetTextBorderSize(axis.Chart.Graphics, s, 0, tickLabels.Font, new SizeF(plotAreaRect.Width, plotAreaRect.Height), 
					TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, tickLabels.VertType, chart.IsCallByPdf);

				float lixc;
				// Parent labels start at the axis start, or at its end when the category axis is
				// reversed.
				if (!axis.IsPlotOrderReversed)
				{
					lixc = xAxis[0].X;
				}
				else
				{
					lixc = xAxis[1].X;
				}

				// Vertical start for the parent rows: base y plus the offset once per level plus
				// one, plus the first-row label height. For example, base 300, offset 4, 2 levels
				// and height 15 give 300+12+15 = 327.
				float index1 = nextLevelSubCategotyBeginY + offset * (categoryList.Length + 1) + axis.TickMarkLabelHeight;
				float index2 = nextLevelSubCategotyBeginY;
				bool isRotated = false;

				// Parent labels are drawn only when the category axis is horizontal.
				if (xAxis[0].Y == xAxis[1].Y)
				{
					RenderParentCategoryLabel(g, categoryList, lixc, index1, offset, isRotated, axis, deltaX, tickLabels, vAlignParent, index2, plotAreaRect, isDisplayAxisSameAsBar);
				}
			}
		}

	}

}
