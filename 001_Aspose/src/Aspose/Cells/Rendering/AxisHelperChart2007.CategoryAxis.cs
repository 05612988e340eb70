/*
 * Lays out and draws the labels of a category axis under or over a chart's plot area, plus the
 * tick marks along it. RenderCategoryAxis is the entry point: it sends date axes to
 * RenderTimeCategoryAxis and, for other axes, splits the plot width into equal slots, formats one
 * label per slot and picks a drawing route from the label rotation, vertical text type and script.
 * When the series carry multi-level categories, it then passes the outer levels to
 * RenderParentCategoryLabel. Each formatted label is written into axis.AxisLabels, which
 * InitAxisLabels sizes before the loop, and most drawn boxes are also passed to FillAxis. The two
 * tick helpers pick the side of the axis line for major or minor ticks from the tick type, the
 * reversed flag and where the other axis crosses.
 */
namespace Aspose.Cells.Rendering
{
	using System;
	using System.Drawing;
	using System.Collections;

	using Aspose.Cells;
	using Aspose.Cells.Charts;
	using Aspose.Cells.Rendering.ShapePath;

	internal partial struct AxisHelperChart2007 
	{
		#region Summary - Methods

		/// <summary>
		/// Draws every label of a non-date category axis. top is the y of the axis line, used when
		/// labels sit next to the axis, and reversed means the labels go above it instead of below.
		/// maxPointsCount is the default number of slots, which combo-scatter, fixed-range, Pareto
		/// and box-whisker charts can replace.
		/// </summary>
		internal static void RenderCategoryAxis(AbstractGraphics g, AxisRender2007 axis, bool reversed, float top, Rectangle plotAreaRect, int maxPointsCount, bool isDisplayAxisSameAsBar)
		{
            // Only the High branch reads this flag: there it keeps labels from being placed above
            // y 0.5 when the plot area has no size.
            bool condEmptyArea = false;
            if (UtilDrawing.IsEmptySize(plotAreaRect))
            {
                condEmptyArea = true;
            }
			// Date axes place labels by elapsed base units rather than by equal slots, so they use
			// their own routine and skip everything below.
			if(axis.CategoryType == CategoryTypeChart.TimeScale)
			{
				RenderTimeCategoryAxis(g, axis, reversed,top,plotAreaRect);
				return;
			}
            float labelsY = 0;
            TextAlignmentTypeChart axisLabelsTextAlignment = TextAlignmentTypeChart.Top;

            // Gap between the plot edge or axis line and the label row; it stays 0 when labels are
            // hidden.
            float labelStartPos = 0;
            if(axis.TickMarkLabelPosition!=TickLabelPositionType.None)
                labelStartPos += axis.TickLabelsInternal.LabelsInstance;//TickMarkLabelOffset

            //Rendering Labels of Axis
            float tickMarkLabelY = 0;
            // labelsY is the top of the label row and tickMarkLabelY is the edge nearest the axis.
            // The two are equal below the axis and differ by one row height above it.
            if (axis.TickMarkLabelPosition == TickLabelPositionType.Low)
            {
				labelsY = plotAreaRect.Bottom + labelStartPos;
                tickMarkLabelY = plotAreaRect.Bottom + labelStartPos;
            }
            else if (axis.TickMarkLabelPosition == TickLabelPositionType.High)
            {
                // Labels above the plot are bottom-aligned so their text sits against the axis,
                // not at the far edge of the row.
                axisLabelsTextAlignment=TextAlignmentTypeChart.Bottom;
                // The row height is subtracted because labelsY is the top of a row that must end
                // labelStartPos above the plot top.
                labelsY = plotAreaRect.Y - labelStartPos - axis.TickMarkLabelHeightOfFirstRow;
                if (labelsY < 0.5f && condEmptyArea) labelsY = 5;
                tickMarkLabelY = plotAreaRect.Y - labelStartPos;
            }
            else if(axis.TickMarkLabelPosition == TickLabelPositionType.NextToAxis)
            {
                if (reversed)
                {
                    // With a reversed axis the labels go above the axis line and mirror the High
                    // layout, using top in place of the plot's upper edge.
                    labelsY = top - labelStartPos - axis.TickMarkLabelHeightOfFirstRow;
                    tickMarkLabelY = top - labelStartPos;
                    axisLabelsTextAlignment = TextAlignmentTypeChart.Bottom;
                }
                else
                {
                    labelsY = top + labelStartPos;
                    tickMarkLabelY = top + labelStartPos;
                }
            }

			ChartRender2007 chart = axis.Chart;
			SeriesCollectionRender2007 seriess = chart.NSeriesInternal;

            TickLabelsRender2007 tls = axis.TickLabelsInternal;

			//FormatScale : Excel2007 Later
            ArrayList catLabels;
            ArrayList[] cats;
            // X axes use the primary category data and any other axis type uses the secondary set,
            // both the flat label list and the multi-level arrays.
            if (axis.AxisType == AxisTypeChart.X)
            {
				catLabels = chart.NSeriesInternal.CategoryLabelsInternal;
				cats = chart.NSeriesInternal.Categories;
			}
            else
            {
				catLabels = chart.NSeriesInternal.Category2LabelsInternal;
                cats = chart.NSeriesInternal.Categories2;
            }

			// When true, each label is formatted with the number format and culture flag of its
			// own source category instead of the axis format. Either a linked-source flag or
			// multi-level categories switch this on, as long as labels exist.
			bool bLinkedSource = false;
			if(tls.LinkedSource && catLabels.Count>0)
			{
				bLinkedSource = true;
			}
			if(cats!=null && cats.Length>0 && catLabels.Count>0)
			{
				bLinkedSource = true;
			}
			float nAxisCrossingXPos = 0f;
			int pointsCount = maxPointsCount;
			if(axis.IsCombineScatter)
			{
				// A column/scatter combo takes its slot count from the axis maximum, truncated to
				// an int; two combo types use the category label count instead.
				pointsCount = (int)axis.MaxValue;
				if(axis.SpecialCombineSeriesType==ComboSeriesTypeChart.Column_ScatterConnectedByLinesWithoutDataMarker)
				{
					pointsCount = chart.NSeriesInternal.CategoryLabelsInternal.Count;
				}
				else if(axis.Chart.NSeriesInternal.ComboSeriesType == ComboSeriesTypeChart.ColumnStacked_Line_Scatter_ScatterConnectedByCurvesWithDataMarker)
				{
					pointsCount = chart.NSeriesInternal.CategoryLabelsInternal.Count;
				}
			}
			// With both bounds fixed and DiffFromPoint set, the slot count follows the category
			// labels rather than the series length.
			if(!axis.IsAutoMinimum && !axis.IsAutoMaximum && axis.DiffFromPoint)
			{
				pointsCount = chart.NSeriesInternal.CategoryLabelsInternal.Count;
			}
			// Slot count for the width split. Between categories, 5 points give 5 slots, so a
			// 500-wide plot gives unitWidth 100. On categories, the first and last points sit on
			// the edges, so 5 points give 4 slots (unitWidth 125). A single point would give 0, so
			// it is raised to 1, and IsAddUnit adds half a slot.
			if(axis.AxisBetweenCategories || chart.IsDataTableShown)
			{
				nAxisCrossingXPos = pointsCount ;
			}
			else
			{
				nAxisCrossingXPos = (pointsCount - 1);
				if(nAxisCrossingXPos == 0)
				{
					nAxisCrossingXPos = 1;
				}
				if(axis.IsAddUnit)
				{
					nAxisCrossingXPos+=0.5f;
				}
			}
			double unitWidth = (double)plotAreaRect.Width / nAxisCrossingXPos;

            // Measuring box for each label: the width and height of the first label row.
            SizeF textSize = new SizeF(axis.TickMarkLabelWidthOfFirstRow, axis.TickMarkLabelHeightOfFirstRow);

            //For Pareto
			ArrayList points = null;
            ArrayList distinctCategories = null;
            ArrayList distinctCategoryCount = null;//count of same category name items
            // Series 0 supplies the Pareto sort order and the box-whisker categories.
            SeriesRender2007 one = chart.NSeriesInternal.GetInternalSeries(0);
            if(chart.Type==ChartTypeChart.ParetoLine)
			{
				// Pareto labels follow the points sorted by Y value; the loop maps each slot to
				// the sorted point's own Index.
				points = one.PointsInternal.GetPointsOrderByYValue();
			}
			else if(chart.Type==ChartTypeChart.BoxWhisker)
			{
                // Without points or an X format, a box-whisker chart gets one slot spanning the
                // whole plot. Otherwise it gets one slot per distinct category, and its labels
                // always go at the plot bottom, whatever position was chosen above.
                if(one.Points.Count == 0 || one.Points[0].XFormat==null)
                {
                    pointsCount = 1;
                    unitWidth = plotAreaRect.Width;
                }
                else
                {
                    BoxWhiskerHelperChart.GetDistinctCategoryForDraw(one, out distinctCategories, out distinctCategoryCount);

                    pointsCount = distinctCategories.Count;
                    unitWidth = plotAreaRect.Width / pointsCount;
                }
                tickMarkLabelY = plotAreaRect.Bottom + labelStartPos;
                labelsY = plotAreaRect.Bottom + labelStartPos;
			}

			int tempCategoryLabelCount = axis.Scales.Count;
            bool isNarrowPhotoLayout = false;
            // A wide plot (ratio strictly between 3.6 and 4) with first-row labels over 160 wide
            // switches to the narrow layout, where each label box is one slot wide and 60 high.
            float chartRectWidthHeightRatio = (float)plotAreaRect.Width / (float)plotAreaRect.Height;
            float minimumRatio = 3.6f;
            if (chartRectWidthHeightRatio > minimumRatio && chartRectWidthHeightRatio < 4f && axis.TickMarkLabelWidthOfFirstRow > 160)
            {
                isNarrowPhotoLayout = true;
            }

            for (int si = 0; si < axis.Scales.Count; si++)
            {
                if ((axis.Scales[si] is String && string.IsNullOrEmpty((String)axis.Scales[si])) && isNarrowPhotoLayout)
                {
                    tempCategoryLabelCount--;
                }
            }

			int pointsOrNameCount=0;
            // Sizes axis.AxisLabels before the loop writes entry i for each drawn label.
            axis.InitAxisLabels(pointsCount);
            for (int i = 0; i < pointsCount; i++)
			{
				float xAxisCrossX, xAxisCrossXStart, xAxisCrossXStart2;
				// Slot i spans from i*unitWidth to (i+1)*unitWidth. On categories, the point sits
				// half a slot earlier, so labels center on the slot boundaries.
				double toNextPos = (i + 1) * unitWidth;
				double currentPointPos = toNextPos;
                if (!axis.AxisBetweenCategories && !axis.Chart.IsDataTableShown)
				{
					currentPointPos-=unitWidth / 2;
				}
				// Worked example with X 50 and unitWidth 100, slot 0. Between categories, Start is
				// 50 and Start2 (the label center) is 100. On categories, Start is 0 and Start2 is
				// 50, which is the plot's left edge. A reversed plot mirrors these positions from
				// the right edge.
				if(!axis.IsPlotOrderReversed)
				{
					xAxisCrossX      = (float)(plotAreaRect.X + (i + 1) * unitWidth);
					xAxisCrossXStart = (float)(plotAreaRect.X + currentPointPos - unitWidth);
					xAxisCrossXStart2 = (float)(plotAreaRect.X + currentPointPos - unitWidth / 2);
				}
				else
				{
					xAxisCrossX      = (float)(plotAreaRect.X + plotAreaRect.Width - (i + 1) * unitWidth);
					xAxisCrossXStart = (float)(plotAreaRect.X + plotAreaRect.Width - currentPointPos);
					xAxisCrossXStart2 = (float)(plotAreaRect.X + plotAreaRect.Width - currentPointPos + unitWidth / 2);
				}
				int index = i;
				// For Pareto charts, the point's Index selects the scale, the scale size and the
				// label list entry, while i still fixes the position.
				if(points!=null)index = ((ChartPointRender2007)points[i]).Index;

				pointsOrNameCount++;
                // A label is drawn on every TickLabelSpacing-th slot, and also once the counter
                // passes the spacing. With spacing 2, an empty label at slot 2 leaves the counter
                // running, so slot 3 is labeled. Slots past the end of Scales are never labeled.
                if (axis.TickMarkLabelPosition != TickLabelPositionType.None
                    && (i % axis.TickLabelSpacing == 0 || pointsOrNameCount > axis.TickLabelSpacing)
                    && i < axis.Scales.Count)
				{
                    string format = "";
					object item = null;
					// For box-whisker charts with categories, the text comes from the distinct
					// category list built above, not from Scales.
					if(chart.Type==ChartTypeChart.BoxWhisker && one.Points.Count > 0 && one.Points[0].XFormat!=null)
					{
						item = distinctCategories[index];
					}
					else
					{
						item = axis.Scales[index];
					}

					Color color = tls.FontColor;

					if(!bLinkedSource)
					{
						format = FormatScale(axis, item);
						color = DataLabelsHelperChart2007.GetFontColor(item, tls.Format, color, axis);
					}
					else
					{
						String otherFmt = "";
						bool bCulture = false;
                        // Format and culture come from the matching category label; slots past the
                        // end of the label list fall back to an empty format.
                        otherFmt = i < catLabels.Count ? ((CategoryLabelRender2007)catLabels[index]).SourceFormat : "";
                        bCulture = i < catLabels.Count ? ((CategoryLabelRender2007)catLabels[index]).IsCulture : false;
						format = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, item, otherFmt, bCulture, chart.IsDate1904);
						color = DataLabelsHelperChart2007.GetFontColor(item, otherFmt, color, axis);
					}

                    // Stores the text under slot i, whether or not the drawing routes below use
                    // it.
                    axis.AxisLabels[i] = format;

                    //calc label height
                    float dYtmp = axis.TickMarkLabelHeightOfFirstRow;
                    // dYtmp becomes the smaller of the first-row height and the height this text
                    // needs, so short labels get a shorter box.
                    SizeF dTmpSize = TextHelperChart2007.GetTextBorderSize(g, format, tls.Rotation, tls.Font, textSize, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, tls.VertType, chart.IsCallByPdf);
                    if (dTmpSize.Height < axis.TickMarkLabelHeightOfFirstRow)
                    {
                        dYtmp = dTmpSize.Height;
                    }

					RectangleF r;
                    // Measured size of this scale's text, used to widen the box for long labels.
                    Size sfTmp = axis.ScaleSizes[index];
                    if (!isNarrowPhotoLayout)
                    {
                        // A scale wider than the row width plus 10 gets its own width, but only
                        // when the row is at least about 3 font lines tall (ratio over 2.9). The
                        // box stays centered on the slot.
                        if (!sfTmp.IsEmpty && sfTmp.Width > axis.TickMarkLabelWidthOfFirstRow + 10 )
                        {
                            float fFontRowCount = axis.TickMarkLabelHeightOfFirstRow / tls.Font.Height;
                            if (fFontRowCount > 2.9f)
                            {
                                r = new RectangleF(
                                    (float)(xAxisCrossXStart + unitWidth / 2 - sfTmp.Width / 2),
                                    labelsY,
                                    (float)(sfTmp.Width),
                                    dYtmp);
                            }
                            else
                            {
                                r = new RectangleF(
                                   (float)(xAxisCrossXStart + unitWidth / 2 - axis.TickMarkLabelWidthOfFirstRow / 2),
                                   labelsY,
                                   axis.TickMarkLabelWidthOfFirstRow,
                                   dYtmp);
                            }
                        }
                        else
                        {
                            // Otherwise the box has the row width and is placed by the tick-label
                            // alignment: centered on the slot, flush to its right edge, or at its
                            // left start.
                            TickLabelAlignmentType tickAlignType = axis.TickLabels.alignmentType;
                            float xx = (float)(xAxisCrossXStart + unitWidth / 2 - axis.TickMarkLabelWidthOfFirstRow / 2);
                            if(tickAlignType == TickLabelAlignmentType.Right)
                            {
                                xx = (float)(xAxisCrossXStart + unitWidth - axis.TickMarkLabelWidthOfFirstRow);
                            }
                            else if(tickAlignType == TickLabelAlignmentType.Left)
                            {
                                xx = xAxisCrossXStart;
                            }
                            r = new RectangleF(
                                   xx,
                                   labelsY,
                                   axis.TickMarkLabelWidthOfFirstRow,
                                   dYtmp);

                        }
                        // Labels below the axis that need less than a full row are pushed down by
                        // the difference so that all labels share a bottom edge.
                        if (axisLabelsTextAlignment == TextAlignmentTypeChart.Top && dYtmp < axis.TickMarkLabelHeightOfFirstRow)
                        {
                            r.Y += axis.TickMarkLabelHeightOfFirstRow - dYtmp;//align bottom
                        }
                    }
                    else
                    {
                        r = new RectangleF(xAxisCrossXStart, labelsY, (float)unitWidth, 60);
                    }
					bool isRTL =UtilDrawing.IsRTL(format);

                    // A non-empty run list selects the rich-text route, but only when the rotation
                    // is 0 or ±90; other rotations go to the rotation renderer in the last branch.
                    ArrayList cwis = UtilDrawing.GetArabicDataFormatRunList(format, tls.TextDirection, tls.CellFont, false);
					
					//only three special rotated value(90,-90,0) support arab format richtext
					//otherwise,using original RenderAxisLabelByRotation method
                    bool shouldUseRarbRichText = cwis.Count > 0 && (Math.Abs(tls.Rotation) == 90 || tls.Rotation == 0);
					if(shouldUseRarbRichText)
					{
						// The transform changes are undone by the Restore at the end of this
						// branch, so later labels draw unrotated.
						System.Drawing.Drawing2D.GraphicsState s = g.Save();
						RectangleF xls = r;
						if(tls.Rotation != 0)
						{
							// For ±90, the drawing origin moves to the box center and rotates. The
							// box is rebuilt around the origin with width and height swapped, so
							// the text lays out along the rotated axis.
							float xxx = xls.X + xls.Width / 2;
							float yyy = xls.Y + xls.Height / 2;
							
							xls = new RectangleF(
								-xls.Height / 2,
								-xls.Width / 2,
								xls.Height,
								xls.Width);

							g.TranslateTransform(xxx, yyy);
							g.RotateTransform(-tls.Rotation);
						}

						TextAlignmentTypeChart alignment = TextAlignmentTypeChart.Center;
                        TextAlignmentTypeChart alignment2 = TextAlignmentTypeChart.Center;

						RichCharactersCollection rchs = new RichCharactersCollection();
                        UtilDrawing.ToArabicRichText(cwis, rchs, tls.Font, color, new FontEffectChart());
						
						RichAlignmentChart align = new RichAlignmentChart();
						align.TextHorizontalAlignment = TextHelperChart2007.GetStringAlignment(alignment);
						align.TextVerticalAlignment = TextHelperChart2007.GetStringAlignment(alignment2);

						RichTextChart rct = new RichTextChart(xls, align, rchs, tls.Font, isRTL, true);
                        rct.TextOpt = tls.CellFont as Aspose.Cells.Drawing.Texts.TextOptions;
                        rct.warningCallback = chart.ImageOptions.WarningCallback;
                        rct.Render(g, chart.IsCallByPdf);
						g.Restore(s);
					}
                    else if (tls.VertType != TextVerticalType.Horizon)
                    {
                        TextAlignmentTypeChart alignment = TextAlignmentTypeChart.Center;
                        TextAlignmentTypeChart alignment2 = TextAlignmentTypeChart.Center;

                        SizeF vertRotSizeTemp = TextHelperChart2007.GetTextBorderSize(g, format, tls.Rotation, tls.Font, r.Size,
                            alignment, alignment2, tls.VertType, chart.IsCallByPdf);

                        float tmpY = labelsY;

                        TextHelperChart2007.RenderStackedText(g, format, tls.Font, color, (float)(xAxisCrossXStart2 - vertRotSizeTemp.Width / 2), tmpY,
                          vertRotSizeTemp.Width, vertRotSizeTemp.Height, tls.VertType, axis.TickLabels.TextDirection,
                          tls.CellFont);
                    }
                    else if (tls.Rotation == 0 || tls.Rotation == 90 || tls.Rotation == -90)
                    {
                        TextAlignmentTypeChart alignment = TextAlignmentTypeChart.Center;
                        TextAlignmentTypeChart alignment2 = TextAlignmentTypeChart.Center;

                        if (tls.Rotation == 90 || tls.Rotation == -90)
                        {
                            // tmpSizeTmp is the border size of the rotated text. tmpSizetmp
                            // measures the text in a box with swapped sides: its Width runs along
                            // the text and its Height across it.
                            SizeF tmpSizeTmp = TextHelperChart2007.GetTextBorderSize(g, format, tls.Rotation, tls.Font, r.Size, alignment, alignment2, tls.VertType
                                , chart.IsCallByPdf);
                            SizeF tmpSizetmp = UtilDrawing.MeasureString(g, chart.IsCallByPdf, format, tls.Font, new SizeF(r.Height, r.Width));
                            // EMF output can measure as zero. In that case the along-text length
                            // falls back to the rotated border height, and the across-text length
                            // to one font height.
                            if ((chart.ImageOptions.ImageType == Aspose.Cells.Drawing.ImageType.Emf
                                        || chart.ImageOptions.ImageType == Drawing.ImageType.OfficeCompatibleEmf)
                                && (tmpSizetmp.Width == 0f || tmpSizetmp.Height == 0f)
                                )
                            {
                                tmpSizetmp = new SizeF(tmpSizeTmp.Height, tls.Font.Height);
                            }
                            RectangleF newr = new RectangleF(
                                (float)(xAxisCrossXStart + unitWidth / 2 - tmpSizeTmp.Width / 2),
                                labelsY,
                                (float)(tmpSizeTmp.Width),
                                (float)(tmpSizeTmp.Height));
                            // When the rotated box is at least twice as wide as one text line
                            // across, the label has wrapped into several rotated lines.
                            bool multiRowTilt = tmpSizeTmp.Width >= tmpSizetmp.Height * 2;
                            if (axis.TickMarkLabelPosition == TickLabelPositionType.High)
                            {
                                // Above the plot, the box ends at tickMarkLabelY and is then moved
                                // down by half of its unused height.
                                newr.Y = tickMarkLabelY - tmpSizeTmp.Height;
                                newr.Y += (tmpSizeTmp.Height - tmpSizetmp.Width) / 2;
                            }
                            else
                            {
                                if (!multiRowTilt)
                                {
                                    // Below the axis, a single-line label moves up by half of its
                                    // unused height. Any label is then kept from running past 1
                                    // pixel above the chart area's bottom.
                                    newr.Y -= (tmpSizeTmp.Height - tmpSizetmp.Width) / 2;
                                }
                                if (newr.Bottom > chart.ChartArea.Y + chart.ChartArea.Height - 1)
                                {
                                    newr.Y = chart.ChartArea.Y + chart.ChartArea.Height - 1 - newr.Height;
                                }
                            }
                            // A single-line box narrower than its rotated height is widened to one
                            // text line across plus 1.
                            if (newr.Width < tmpSizeTmp.Height && !multiRowTilt)
                            {
                                newr.Width = tmpSizetmp.Height + 1;
                            }
                            FillAxis(axis, format, newr);
                            RenderExactLabel(g, newr, format, tls.Rotation, tls.Font, color, alignment, alignment2);
                        }
                        else
                        {
                            alignment2 = axisLabelsTextAlignment;

                            RectangleF r1 = new RectangleF(r.X, r.Y, r.Width, r.Height);
                            // A box shorter than one font line is checked against the full string
                            // width measured without wrapping (limit 10000). If the text is wider,
                            // the box grows to the measured size, rounded up.
                            if (r.Height < tls.Font.Height)
                            {
                                StringFormat ttg = new StringFormat(StringFormat.GenericTypographic);
                                ttg.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                                SizeF siz = g.MeasureString(format, tls.Font, 10000, ttg);
                                ttg.Dispose();
                                if (r1.Width < siz.Width)
                                {
                                    r1.Width = UtilDrawing.ToCeilingInt(siz.Width);
                                    r1.Height = UtilDrawing.ToCeilingInt(siz.Height);
                                }
                            }
                            // A precomputed wrap size for this scale, when both sides are
                            // positive, replaces the box size.
                            if(null != axis.ScaleWrapSizes)
                            {
                                Size size = axis.ScaleWrapSizes[index];
                                if(size.Width > 0 && size.Height > 0)
                                {
                                    r1.Width = size.Width;
                                    r1.Height = size.Height;
                                }
                            }
                            FillAxis(axis,format,r1);
                            float heightCnt = (float)r1.Height / tls.Font.Height;
                            // An unrotated, single-line (under 1.5 font lines) label narrower than
                            // its slot is widened to the slot width around the same center.
                            if (tls.Rotation == 0 && heightCnt < 1.5f && alignment == TextAlignmentTypeChart.Center && unitWidth > r1.Width)
                            {

                                r1.X -= (float)(unitWidth - r1.Width) / 2;
                                r1.Width = (float)unitWidth;

                            }

                            Aspose.Cells.Drawing.Texts.TextOptions textOpt = tls.CellFont as Aspose.Cells.Drawing.Texts.TextOptions;
                            if (textOpt != null)
                            {
							    // East Asian text is drawn as rich text only if the far-east font
							    // can show it; otherwise it is drawn with a font built from the
							    // Latin font name.
							    if (RichTextChart.IsEastAsiaText(format) && FontConfigsHelper.GetFontCache().IsFontCanShowText(textOpt.FarEastName, tls.Font.Style, format))
							    {
								    RichAlignmentChart align = new RichAlignmentChart();
								    align.TextHorizontalAlignment = TextHelperChart2007.GetStringAlignment(alignment);
								    align.TextVerticalAlignment = TextHelperChart2007.GetStringAlignment(alignment2);
								    RichCharactersCollection rchs = new RichCharactersCollection();
								    rchs.Add(format, tls.Font, color, new FontEffectChart(), RichTextTypeChart.Word, textOpt.Spacing);
								    // The rich-text box is rounded to whole pixels by adding 0.5
								    // and truncating.
								    RichTextChart rct = new RichTextChart(new Rectangle((int)(r1.X + 0.5), (int)(r1.Y + 0.5), (int)(r1.Width + 0.5), (int)(r1.Height + 0.5)), align, rchs, tls.Font, isRTL, true);
                                    rct.TextOpt = textOpt;
                                    rct.warningCallback = chart.ImageOptions.WarningCallback;
                                    rct.Render(g, chart.IsCallByPdf);
							    }
							    else
							    {
								    Aspose.Cells.Internal.Rendering.GlyphsFont gPhtFont = new Aspose.Cells.Internal.Rendering.GlyphsFont(textOpt.LatinName, tls.Font.Size, tls.Font.Style);

								    RenderExactLabel(g, r1, format, tls.Rotation, gPhtFont.GetGdiFont(true), color, alignment, alignment2);
							    }
                            }
                            else
                            {
                                RenderExactLabel(g, r1, format, tls.Rotation, tls.Font, color, alignment, alignment2);
                            }
                        }

                    }
                    else
                    {
						// Other rotation angles are drawn around the label's center x on the edge
						// nearest the axis. The overload that also takes tls is used when Arabic
						// runs were found.
						if( cwis.Count == 0 )
							RenderAxisLabelByRotation(chart.Graphics, axis.Chart, format, new PointF(xAxisCrossXStart2, tickMarkLabelY), new SizeF(axis.TickMarkLabelWidthOfFirstRow, dYtmp),tls.Rotation,
                                tls.Font, color, axis.AxisPositionType);
						else//should Arab rotated rich text 
							RenderAxisLabelByRotation(chart.Graphics, axis.Chart, format, new PointF(xAxisCrossXStart2, tickMarkLabelY), new SizeF(axis.TickMarkLabelWidthOfFirstRow, dYtmp),tls.Rotation,
							tls.Font, color, axis.AxisPositionType, tls );
                    }

                    // Only a non-empty label resets the spacing counter, so empty slots do not use
                    // up the spacing.
                    if (!string.IsNullOrEmpty(format))
                    {
                        pointsOrNameCount = 0;
                    }
				}
			}
			// Outer category levels are drawn beyond the first label row. dist allows one label
			// gap per level plus one, so two outer levels with a gap of 4 give 12.
			if(cats!=null && cats.Length>0 && catLabels.Count>0 && axis.TickMarkLabelPosition!=TickLabelPositionType.None)
			{
				float dist = (cats.Length+1)*labelStartPos;
				IList head = (IList)cats[0];
				// The first item of the first outer level is measured and used as the height of
				// one parent-label row.
				CategoryLabelRender2007 two = (CategoryLabelRender2007)head[0];
				string format = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, two.LabelValue, two.SourceFormat, two.IsCulture, chart.IsDate1904);
				Size tmp = TextHelperChart2007.GetTextBorderSize(chart.Graphics, format, 0, tls.Font, plotAreaRect.Size, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, tls.VertType, chart.IsCallByPdf);
                float lineLastY = 0;
				bool isUp=true;
                // isUp says whether the outer levels stack upward, away from a label row above the
                // axis, or downward. lineLastY is the plot edge or axis line from which separator
                // lines start.
                if (axis.TickMarkLabelPosition == TickLabelPositionType.Low)
				{
					labelsY = plotAreaRect.Bottom+dist+axis.TickMarkLabelHeight;
                    lineLastY = plotAreaRect.Bottom;
					isUp=false;
				}
                else if (axis.TickMarkLabelPosition == TickLabelPositionType.High)
				{
					labelsY = plotAreaRect.Y-dist-axis.TickMarkLabelHeight;
                    lineLastY = plotAreaRect.Y;
					isUp=true;
				}
                else if (axis.TickMarkLabelPosition == TickLabelPositionType.NextToAxis)
				{
					if(reversed)
					{
						// Next to a reversed axis, the rows go upward; the measured item height is
						// added back so labelsY lands on the nearest parent row.
						labelsY = top-dist-axis.TickMarkLabelHeight+tmp.Height;
						isUp=true;
					}
					else
					{
						labelsY = top+dist+axis.TickMarkLabelHeight-tmp.Height;
						isUp=false;
					}
                    lineLastY = top;
				}
				
				// Parent labels are laid out from the left plot edge, or from the right edge when
				// plot order is reversed.
				float fx;
				if(!axis.IsPlotOrderReversed)
				{
					fx = plotAreaRect.X;
				}
				else
				{
					fx = plotAreaRect.Right;
				}
				RenderParentCategoryLabel(g, cats, fx, labelsY, labelStartPos,isUp, axis, unitWidth, tls, axisLabelsTextAlignment, lineLastY, plotAreaRect, isDisplayAxisSameAsBar);
			}
		}

        /// <summary>
        /// Draws one major tick at (x, y) on the axis line, upward, downward or both. Inside ticks
        /// start upward and Outside ticks downward. reversed flips the side, and so does the other
        /// axis crossing at its maximum. A tick type that none of the cases matches draws nothing.
        /// </summary>
        private static void RenderCategoryAxisMajorTicks(AbstractGraphics g, AxisRender2007 axis, bool reversed, float x, float y, Rectangle plotAreaRect)
        {
            AxisRender2007 other = GetOtherAxis(axis);
            bool bUp = false;
            bool bDown = false;
            switch (axis.MajorTickMark)
            {
                case TickMarkTypeChart.Inside:
                    bUp = true;
                    if (reversed)
                    {
                        bUp = false;
                        bDown = true;
                    }
                    // With the other axis crossing at its maximum, the axis is at the opposite
                    // side of the plot, so the inside direction is flipped again: up when
                    // reversed, down otherwise.
                    if (other.IsCrossMaximum)
                    {
                        if (reversed)
                        {
                            bUp = true;
                            bDown = false;
                        }
                        else
                        {
                            bUp = false;
                            bDown = true;
                        }
                    }
                    break;
                case TickMarkTypeChart.Outside:
                    bDown = true;
                    if (reversed)
                    {
                        bDown = false;
                        bUp = true;
                    }
                    if (other.IsCrossMaximum)
                    {
                        if (!reversed)
                        {
                            bUp = true;
                            bDown = false;
                        }
                        else
                        {
                            bUp = false;
                            bDown = true;
                        }
                    }
                    break;
                case TickMarkTypeChart.Cross:
                    bUp = true;
                    bDown = true;
                    break;
            }
            if (bUp)
            {
                // The tick runs MajorTickLength above y, painted with the axis line's own style.
                axis.AxisLineInternal.Paint(x, y - axis.MajorTickLength, x, y); 
            }
            if (bDown)
            {
                axis.AxisLineInternal.Paint(x, y, x, y + axis.MajorTickLength);
            }
        }

        /// <summary>
        /// Same side rules as the major ticks, but reads MinorTickMark and draws
        /// MinorTickLength-long ticks.
        /// </summary>
        private static void RenderCategoryAxisMinorTicks(AbstractGraphics g, AxisRender2007 axis, bool reversed, float x, float y, Rectangle plotAreaRect)
        {
            AxisRender2007 other = GetOtherAxis(axis);
            bool bUp = false;
            bool bDown = false;
            switch (axis.MinorTickMark)
            {
                case TickMarkTypeChart.Inside:
                    bUp = true;
                    if (reversed)
                    {
                        bUp = false;
                        bDown = true;
                    }
                    if (other.IsCrossMaximum)
                    {
                        if (reversed)
                        {
                            bUp = true;
                            bDown = false;
                        }
                        else
                        {
                            bUp = false;
                            bDown = true;
                        }
                    }
                    break;
                case TickMarkTypeChart.Outside:
                    bDown = true;
                    if (reversed)
                    {
                        bDown = false;
                        bUp = true;
                    }
                    if (other.IsCrossMaximum)
                    {
                        if (!reversed)
                        {
                            bUp = true;
                            bDown = false;
                        }
                        else
                        {
                            bUp = false;
                            bDown = true;
                        }
                    }
                    break;
                case TickMarkTypeChart.Cross:
                    bUp = true;
                    bDown = true;
                    break;
            }
            if (bUp)
            {
                // The tick runs MinorTickLength above y, painted with the axis line's own style.
                axis.AxisLineInternal.Paint(x, y - axis.MinorTickLength, x, y); 
            }
            if (bDown)
            {
                axis.AxisLineInternal.Paint(x, y, x, y + axis.MinorTickLength);
            }
        }

        /// <summary>
        /// Draws date-axis labels at positions proportional to elapsed base units (such as days or
        /// months) from the axis minimum, not in equal per-item slots.
        /// </summary>
        private static void RenderTimeCategoryAxis(AbstractGraphics g, AxisRender2007 axis, bool reversed, float top, Rectangle plotAreaRect)
		{
			ArrayList catItems = axis.Scales;
			ChartRender2007 cc = axis.Chart;
            float axisLabelY = 0;

            // Unlike the non-date axis, the gap here is the pixel offset plus the minor tick
            // length when labels are shown.
            float axisLabelsOffset = axis.TickLabelsInternal.OffsetPixel;//get inner offset value
            TextAlignmentTypeChart textAlignment = TextAlignmentTypeChart.Center;
            TextAlignmentTypeChart alignment2 = TextAlignmentTypeChart.Center;

            if (axis.TickMarkLabelPosition != TickLabelPositionType.None)
                axisLabelsOffset += axis.MinorTickLength;

            //Rendering Labels of Axis
            float xAxisCrossY = 0;
            if (axis.TickMarkLabelPosition == TickLabelPositionType.Low)
            {
                axisLabelY = plotAreaRect.Bottom + axisLabelsOffset;
                xAxisCrossY = plotAreaRect.Bottom + axisLabelsOffset;
            }
            else if (axis.TickMarkLabelPosition == TickLabelPositionType.High)
            {
                // Above the plot, the label row ends axisLabelsOffset above the plot top, so its
                // top is one more row height higher.
                axisLabelY = plotAreaRect.Y - axisLabelsOffset - axis.TickMarkLabelHeightOfFirstRow;
                xAxisCrossY = plotAreaRect.Y - axisLabelsOffset;
            }
            else if (axis.TickMarkLabelPosition == TickLabelPositionType.NextToAxis)
            {
                if (reversed)
                {
                    axisLabelY = top - axisLabelsOffset - axis.TickMarkLabelHeightOfFirstRow;
                    xAxisCrossY = top - axisLabelsOffset;
                }
                else
                {
                    axisLabelY = top + axisLabelsOffset;
                    xAxisCrossY = top + axisLabelsOffset;
                }
            }

            TickLabelsRender2007 tls = axis.TickLabelsInternal;
			//FormatScale : Excel2007 Later

            ArrayList catLabels;
            ArrayList[] cats;
            if (axis.AxisType == AxisTypeChart.X)
            {
                catLabels = cc.NSeriesInternal.CategoryLabelsInternal;
                cats = cc.NSeriesInternal.Categories;
            }
            else
            {
                catLabels = cc.NSeriesInternal.Category2LabelsInternal;
                cats = cc.NSeriesInternal.Categories2;
            }

            // Same rule as the non-date axis, but the linked format here always comes from the
            // first category label and is used for every date.
            bool bLinkedSource = false;
            if (tls.LinkedSource && catLabels.Count > 0)
            {
                bLinkedSource = true;
            }
            if (cats != null && cats.Length > 0 && catLabels.Count > 0)
            {
                bLinkedSource = true;
            }

            float nAxisCrossingXPos = 0f;

            int maxCatValue = (int)axis.MaxValue;
            int minCatValue = (int)axis.MinValue;

            TimeUnitChart baseUnit = axis.BaseUnitScale;
            if (axis.AxisBetweenCategories || cc.IsDataTableShown)
            {
                // The axis min and max are truncated to whole serial dates. If GetCountOfbaseUnit
                // returns 6 between them, between-categories gives 7 slots, and a 700-wide plot
                // gives unitWidth 100. On categories, it gives 6 slots, with the same raise to 1
                // and the half-slot IsAddUnit rule as before.
                nAxisCrossingXPos = GetCountOfbaseUnit(baseUnit, maxCatValue, minCatValue, axis.Chart.IsDate1904) + 1;
            }
            else
            {
                nAxisCrossingXPos = GetCountOfbaseUnit(baseUnit, maxCatValue, minCatValue, axis.Chart.IsDate1904);
                if (nAxisCrossingXPos == 0) nAxisCrossingXPos = 1;
                if (axis.IsAddUnit) nAxisCrossingXPos += 0.5f;
            }
            double unitWidth = (double)plotAreaRect.Width / nAxisCrossingXPos;

			float xAxisCrossX = 0f;


            float xAxisCrossXStart = 0f;

            // Labels are measured against the full tick-label width and the first-row height.
            SizeF textSize = new SizeF(axis.TickMarkLabelWidth, axis.TickMarkLabelHeightOfFirstRow);
            axis.InitAxisLabels(catItems.Count);
            for (int i = 0; i < catItems.Count; i++)
			{
                // Each scale entry is read as a serial date. With unitWidth 100 and 2 base units
                // from the minimum, the label center is at 200, plus 50 between categories.
                int date = Convert.ToInt32(axis.Scales[i]);
                int count = GetCountOfbaseUnit(baseUnit, date, minCatValue, axis.Chart.IsDate1904);
                float date_count = (float)(unitWidth * count);
                if (axis.AxisBetweenCategories || cc.IsDataTableShown)
                {
                    date_count += (float)(unitWidth / 2);
                }
                if (axis.IsPlotOrderReversed)
                {
                    xAxisCrossX = plotAreaRect.X + plotAreaRect.Width - date_count;
                    xAxisCrossXStart = xAxisCrossX;
                }
                else
                {
                    xAxisCrossX = plotAreaRect.X + date_count;
                    xAxisCrossXStart = xAxisCrossX;
                }

                // Only the spacing test applies here; an empty label does not move the next label
                // forward.
                if (axis.TickMarkLabelPosition != TickLabelPositionType.None && i % axis.TickLabelSpacing == 0)
                {
                    string format = "";

                    Color color = tls.FontColor;

                    if (!bLinkedSource)
                    {
                        format = FormatScale(axis, axis.Scales[i]);
                        color = DataLabelsHelperChart2007.GetFontColor(axis.Scales[i], tls.Format, color, axis);
                    }
                    else
                    {

                        String fmt = "";
                        bool bCulture = false;
                        fmt = ((CategoryLabelRender2007)catLabels[0]).SourceFormat;
                        bCulture = ((CategoryLabelRender2007)catLabels[0]).IsCulture;
                        format = DataLabelsHelperChart2007.FormatScale(cc.FormatRelInfo, axis.Scales[i], fmt, bCulture, cc.IsDate1904);
                        color = DataLabelsHelperChart2007.GetFontColor(axis.Scales[i], fmt, color, axis);
                    }

                    RectangleF rtmp;
                    //calc label height
                    float dYtmp = axis.TickMarkLabelHeightOfFirstRow;
                    // An unrotated label gets a box of the full label width centered on its date,
                    // with a height capped at the measured text height.
                    if (tls.Rotation == 0)
                    {
                        SizeF dTmpSize = TextHelperChart2007.GetTextBorderSize(g, format, tls.Rotation, tls.Font, textSize, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, tls.VertType,cc.IsCallByPdf);
                        if (dTmpSize.Height < axis.TickMarkLabelHeightOfFirstRow)
                        {
                            dYtmp = dTmpSize.Height;
                        }

                        float a = 0;
                        rtmp = new RectangleF(
                             (float)(xAxisCrossX - (axis.TickMarkLabelWidth - a) / 2),
                             axisLabelY,
                             axis.TickMarkLabelWidth - a,
                             dYtmp);
                        FillAxis(axis, format, rtmp);
                        // The box is rounded to whole pixels before drawing.
                        RenderExactLabel(g, Rectangle.Round(rtmp), format, tls.Rotation, tls.Font, color, textAlignment, alignment2);
                    }
                    else if (tls.Rotation == 90 || tls.Rotation == -90)
                    {
                        SizeF vertRotSizeTemp = TextHelperChart2007.GetTextBorderSize(g, format, tls.Rotation, tls.Font, textSize, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, tls.VertType,cc.IsCallByPdf);

                        // For ±90, when the exact rotated size is shorter than a row, the height
                        // becomes the larger of the exact and border measurements.
                        SizeF horiRotSizeTemp = TextHelperChart2007.GetExactTextBorderSize(g, format, tls.Rotation, tls.Font, textSize, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, cc.IsCallByPdf);
                        if (horiRotSizeTemp.Height < axis.TickMarkLabelHeightOfFirstRow)
                        {
                            dYtmp = horiRotSizeTemp.Height > vertRotSizeTemp.Height ? horiRotSizeTemp.Height : vertRotSizeTemp.Height;
                        }
                        rtmp = new RectangleF((float)(xAxisCrossX - axis.TickMarkLabelWidth / 2), axisLabelY, axis.TickMarkLabelWidth, dYtmp);

                        FillAxis(axis, format, rtmp);
                        RenderExactLabel(g, rtmp, format, tls.Rotation, tls.Font, color, textAlignment, alignment2);
                    }
                    else
                    {
                        // Other angles are drawn around the date's x on the edge nearest the axis;
                        // on this route, dYtmp keeps the full row height.
                        RenderAxisLabelByRotation(g, axis.Chart, format, new PointF(xAxisCrossXStart, xAxisCrossY), new SizeF(axis.TickMarkLabelWidth, dYtmp), tls.Rotation, tls.Font, color, axis.AxisPositionType);
                    }
                    // Unlike the non-date loop, the text is stored after drawing, but again only
                    // for labels that pass the spacing test.
                    axis.AxisLabels[i] = format;
                }
            }
		}
		#endregion
	}
}
