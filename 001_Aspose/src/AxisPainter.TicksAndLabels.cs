/*
 * Draws the tick marks and tick labels of one chart axis onto a RenderContext. DrawHorizontalTicks
 * and DrawVerticalTicks each draw the axis line, then a major tick at every tick value that sits
 * one major unit from its neighbour, then minor ticks. DrawDataLabels formats and places value
 * labels beside a vertical axis, and DrawCategoryLabels spreads category labels across equal
 * horizontal slots. All of them read scale data from the ChartAxisScale: TickValues, min, max,
 * units, reversal and log mode. The label methods call InitLabelTexts before filling LabelTexts
 * per index, and they pass each label rectangle to LayoutLabelText, which stores measured bounds
 * through GetFormatTwo().SetLabelBounds.
 */
using System;
using System.Collections;
using System.Drawing;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Rendering;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

internal partial struct AxisPainter
{
    /// <summary>
    /// Draws a horizontal axis line at referedY across assit, a major tick for each evenly spaced
    /// tick value, and then the minor ticks. Tick x positions map linearly from the
    /// MinValue()..MaxValue() range onto the rectangle's width.
    /// </summary>
    internal static void DrawHorizontalTicks(RenderContext axis, ChartAxisScale axisCalculation, bool categoryAxis, float referedY, Rectangle assit
        , ChartSeriesNode chart)
    {
        // An empty plot rectangle draws nothing, not even the axis line.
        if (DrawingUtils.IsEmptyRectangle(assit))
        {
            return;
        }

        // The axis line spans the full width of assit at the reference y.
        axisCalculation.GetFormatOne().DrawLine(assit.X, referedY, assit.Right, referedY);

        if (!axisCalculation.IsReversed())
        {
            // Forward order: ticks map left to right, from MinValue() at assit.X to MaxValue() at
            // assit.Right.
            for (int v = 0; v < axisCalculation.TickValues.Count; v++)
            {
                double pixelValue = (double)axisCalculation.TickValues[v];
                // From index 2 on, a tick is kept only if its gap to the previous tick equals
                // MajorUnit() after both are rounded to the larger significant-digit count.
                // Indexes 0 and 1 are checked against the next tick instead. With ticks 0, 10, 20,
                // 25 and unit 10, index 3 has a gap of 5 and gets no tick.
                if (v - 1 > 0)
                {
                    if (System.Math.Abs(DrawingUtils.SubtractWithPrecision(pixelValue, (double)axisCalculation.TickValues[v - 1])) != DrawingUtils.RoundToPrecision(axisCalculation.MajorUnit(), DrawingUtils.GetMaxSignificantDigits(pixelValue, (double)axisCalculation.TickValues[v - 1])))
                    {
                        continue;
                    }
                }
                else if (v + 1 < axisCalculation.TickValues.Count && System.Math.Abs(DrawingUtils.SubtractWithPrecision(pixelValue, (double)axisCalculation.TickValues[v + 1])) != DrawingUtils.RoundToPrecision(axisCalculation.MajorUnit(), DrawingUtils.GetMaxSignificantDigits(pixelValue, (double)axisCalculation.TickValues[v + 1])))
                {
                    continue;
                }
                // Linear mapping: with min 0, max 100, assit.X 50 and width 200, the value 25
                // gives x = 50 + 0.25 * 200 = 100.
                float x = (float)(assit.X + ((pixelValue - axisCalculation.MinValue()) / (axisCalculation.MaxValue() - axisCalculation.MinValue()) * assit.Width));
                // Hands the tick x on the reference line to DrawAxisLine, together with the plot
                // rectangle.
                DrawAxisLine(axis, axisCalculation, categoryAxis, x, referedY, assit);
            }
        }
        else
        {
            // Reversed axis: ticks are visited from last to first, and their positions are
            // mirrored from MaxValue().
            for (int v = axisCalculation.TickValues.Count - 1; v >= 0; v--)
            {
                double pixelValue = (double)axisCalculation.TickValues[v];
                if (v - 1 > 0)
                {
                    if (System.Math.Abs(DrawingUtils.SubtractWithPrecision(pixelValue, (double)axisCalculation.TickValues[v - 1])) != DrawingUtils.RoundToPrecision(axisCalculation.MajorUnit(), DrawingUtils.GetMaxSignificantDigits(pixelValue, (double)axisCalculation.TickValues[v - 1])))
                    {
                        continue;
                    }
                }
                else if (v + 1 < axisCalculation.TickValues.Count && System.Math.Abs(DrawingUtils.SubtractWithPrecision(pixelValue, (double)axisCalculation.TickValues[v + 1])) != DrawingUtils.RoundToPrecision(axisCalculation.MajorUnit(), DrawingUtils.GetMaxSignificantDigits(pixelValue, (double)axisCalculation.TickValues[v + 1])))
                {
                    continue;
                }
                // Mirrored mapping: with the same numbers as the forward case, the value 25 gives
                // x = 50 + 0.75 * 200 = 200.
                float x = (float)(assit.X + ((axisCalculation.MaxValue() - pixelValue) / (axisCalculation.MaxValue() - axisCalculation.MinValue()) * assit.Width));
                DrawAxisLine(axis, axisCalculation, categoryAxis, x, referedY, assit);

            }
        }
        // Minor ticks are drawn after the major ones, across the same horizontal span from assit.X
        // to assit.Right.
        DrawGridLines(axis, axisCalculation, categoryAxis, referedY, assit.X, assit.Right, assit);
    }

    /// <summary>
    /// Draws a vertical axis line at referedX, then major ticks and minor ticks. On log axes it
    /// works in scale space and draws minor ticks per major interval through DrawMinorGridLines,
    /// instead of through DrawGridLines.
    /// </summary>
    internal static void DrawVerticalTicks(RenderContext axis, ChartAxisScale axisCalculation, bool categoryAxis, float referedX, Rectangle assit
        , ChartSeriesNode chart)
    {
        if (DrawingUtils.IsEmptyRectangle(assit))
        {
            return;
        }
        // The axis line runs from the bottom of assit to its top at the reference x.
        axisCalculation.GetFormatOne().DrawLine(referedX, assit.Bottom, referedX, assit.Y);

        // Every later check and position reads this tick list, so its order decides which
        // neighbour each index is compared with.
        ArrayList values = axisCalculation.TickValues;

		// On logarithmic axes the max, min and major unit are converted with ToScaleValue, so tick
		// positions are linear in scale space rather than in data values.
		double maxValue = axisCalculation.IsLogarithmic() ? axisCalculation.ToScaleValue(axisCalculation.MaxValue()) : axisCalculation.MaxValue();
		double minValue = axisCalculation.IsLogarithmic() ? axisCalculation.ToScaleValue(axisCalculation.MinValue()) : axisCalculation.MinValue();
        double majorUnit = axisCalculation.IsLogarithmic() ? axisCalculation.ToScaleValue(axisCalculation.MajorUnit()) : axisCalculation.MajorUnit();
        // When the major unit has 15 or more significant digits, the forward loop below skips the
        // spacing check and draws every tick.
        int digits = DrawingUtils.GetSignificantDigits(majorUnit);
        if (!axisCalculation.IsReversed())
        {
            for (int v = values.Count - 1; v >= 0; v--)
            {
                // Positions are rebuilt from minValue rather than read from the list. With min 0,
                // unit 10 and 6 values, index 5 gives 0 and index 0 gives 50.
                double pixelValue = minValue + majorUnit * (values.Count - 1 - v);

				if (digits < 15)
				{
					if (v - 1 > 0)
					{
						// Relative spacing test: the tick is skipped when the gap to its neighbour
						// differs from majorUnit by more than Epsilon times majorUnit. Index 1
						// compares with index 2, because only indexes from 2 up look backward.
						if (System.Math.Abs(DrawingUtils.SubtractWithPrecision(majorUnit, System.Math.Abs(DrawingUtils.SubtractWithPrecision(Convert.ToDouble(values[v]), Convert.ToDouble(values[v - 1]))))) / majorUnit > Epsilon)
							continue;
					}
					else if (v + 1 < values.Count && System.Math.Abs(DrawingUtils.SubtractWithPrecision(majorUnit, System.Math.Abs(DrawingUtils.SubtractWithPrecision(Convert.ToDouble(values[v]), Convert.ToDouble(values[v + 1]))))) / majorUnit > Epsilon)
						continue;

				}
				// The y origin is at the top, so larger values go up. With max 50, min 0, assit.Y
				// 20 and height 100, the value 0 gives y = 120 and the value 50 gives y = 20.
				float y = (float)(assit.Y + ((maxValue - pixelValue) / (maxValue - minValue) * assit.Height));

				// Log axes get minor ticks between each adjacent pair of list entries, here
				// entries v-1 and v, drawn before the major tick at y.
				if (axisCalculation.IsLogarithmic() && v > 0)
					DrawMinorGridLines(axis, axisCalculation, categoryAxis, referedX, assit.Y, assit.Bottom, Convert.ToDouble(values[v - 1]), Convert.ToDouble(values[v]));

				DrawAxisLine(axis, axisCalculation, categoryAxis, referedX, y);

            }
        }
        else
        {
            // Reversed axis: positions come straight from TickValues and grow downward from
            // assit.Y, and the spacing test runs with no significant-digit gate.
            for (int v = 0; v < values.Count; v++)
            {
                double pixelValue = Convert.ToDouble(values[v]);

				if (axisCalculation.IsLogarithmic())
					axisCalculation.FromScaleValue(pixelValue);

                if (v - 1 > 0)
                {
                    if (System.Math.Abs(DrawingUtils.SubtractWithPrecision(majorUnit, System.Math.Abs(DrawingUtils.SubtractWithPrecision(pixelValue, Convert.ToDouble(values[v - 1]))))) / majorUnit > Epsilon)
                        continue;
                }
                else if (v + 1 < values.Count && System.Math.Abs(DrawingUtils.SubtractWithPrecision(majorUnit, System.Math.Abs(DrawingUtils.SubtractWithPrecision(pixelValue, Convert.ToDouble(values[v + 1]))))) / majorUnit > Epsilon)
                    continue;
				// Mirrors the forward mapping: minValue lands at assit.Y and maxValue at the
				// bottom of assit.
				float y = (float)(assit.Y + ((pixelValue - minValue) / (maxValue - minValue) * assit.Height));

				// The minor-tick interval here is entry v to entry v+1, so the last entry starts
				// no interval.
				if (axisCalculation.IsLogarithmic() && v < values.Count - 1)
					DrawMinorGridLines(axis, axisCalculation, categoryAxis, referedX, assit.Y, assit.Bottom, Convert.ToDouble(values[v]), Convert.ToDouble(values[v + 1]));
				

				DrawAxisLine(axis, axisCalculation, categoryAxis, referedX, y);

            }
        }
        // Evenly stepped minor ticks only suit a linear scale; on log axes they were already drawn
        // per interval inside the loops.
        if( !axisCalculation.IsLogarithmic())
            DrawGridLines(axis, axisCalculation, categoryAxis, referedX, assit.Y, assit.Bottom);
    }

    /// <summary>
    /// Formats and draws the value label for each evenly spaced tick. It also stores each label's
    /// text in LabelTexts and moves the grid-format chart bounds beside the label column. hoffset
    /// widens the gap between the labels and the plot.
    /// </summary>
    internal static void DrawDataLabels(RenderContext axis, ChartAxisScale axisCalculation, bool categoryAxis, float offSetPoint, Rectangle assit
        , ChartSeriesNode chart, int hoffset)
    {
        if (DrawingUtils.IsEmptyRectangle(assit))
        {
            return;
        }
        // axisassit is the base object that supplies print settings, the chart kind, the
        // tick-label bins and the rendering flags.
        ChartTitle axisassit = axisCalculation.GetBaseObject();
        ColumnBinning axisTickLabels = axisassit.TickLabels;
        // Initialize on the series node runs before its series collection is read on the next
        // lines.
        chart.Initialize();
        TextAlignment x = TextAlignment.Right;
        ShapeTextFormat axisFont = axisCalculation.GetTextFormat();
		// Only the first entry of the series collection is used. Its caption and its show flag
		// become the format inputs for rich-text labels.
		ChartElement3 tickLabelsFont = chart.GetSeriesCollection().Get(0);

		// With no first entry, the caption falls back to an empty string and the show flag to
		// true.
		string textColor = tickLabelsFont != null ? tickLabelsFont.GetCaption() : string.Empty;
		bool lineVisible = tickLabelsFont != null ? tickLabelsFont.GetShowCaption() : true;
		bool isRichText = false;
        // Rich-text formatting through DataLabelRenderer.FormatValue needs both an enabled text
        // format and a first series entry.
        if (axisFont.GetIsEnabled() && tickLabelsFont != null)
        {
            isRichText = true;
        }

        // coordinatePoint's chart bounds are moved next to the label column below, and
        // RefreshLayout at the end applies the change.
        ChartLayoutAdjuster coordinatePoint = axisCalculation.GetGridFormat();
        float labelX = 0;

        // Horizontal room taken by ticks and padding: two major tick lengths plus the label
        // spacing plus hoffset. With tick length 5, spacing 3 and hoffset 2, the result is 15.
        float tickSpace = 2 * axisCalculation.MajorTickLength() + axisCalculation.TickLabelSpacing();
		tickSpace += (float)hoffset;

		// Label rectangles start half a label height above the tick y, which centres the text
		// vertically on the tick.
		float kOffSet = axisCalculation.ValueLabelHeight / 2f + axisFont.GetIndex() / 10000;
        if (axisCalculation.TickLabelPosition == 1)//low
        {
            // Labels sit left of the plot in a column ValueLabelWidth wide and stay right aligned.
            // The adjusted bounds are then placed to the left of that column.
            labelX = (float)assit.X - axisCalculation.ValueLabelWidth;
            coordinatePoint.GetChart().Bounds.X = (int)labelX - coordinatePoint.GetChart().Bounds.Width;

        }
        else if (axisCalculation.TickLabelPosition == 2)//high
        {
			// Labels sit right of the plot, left aligned, after the tick space. The adjusted
			// bounds then start just past the label column.
			x = TextAlignment.Left;
            labelX = (float)assit.Right;
            labelX += tickSpace;
            coordinatePoint.GetChart().Bounds.X = (int)(labelX + axisCalculation.ValueLabelWidth);

        }
        else if (axisCalculation.TickLabelPosition == 3)//next to axis
        {
            // Next to the axis: on a category axis, labels go to the right of offSetPoint and are
            // left aligned. Otherwise they fill a right-aligned column that ends at offSetPoint.
            if (categoryAxis)
            {
				x = TextAlignment.Left;
				labelX = offSetPoint;
                labelX += tickSpace;
                coordinatePoint.GetChart().Bounds.X = (int)(labelX + axisCalculation.ValueLabelWidth);
            }
            else
            {
                labelX = offSetPoint - axisCalculation.ValueLabelWidth;
                coordinatePoint.GetChart().Bounds.X = (int)labelX - coordinatePoint.GetChart().Bounds.Width;
            }

        }
        // The adjusted bounds share the plot rectangle's top edge for every label position.
        coordinatePoint.GetChart().Bounds.Y = assit.Y;
        ArrayList values = axisCalculation.TickValues;

        // As in DrawVerticalTicks, a log axis works on scale-space max, min and unit, so label
        // positions line up with the ticks.
        double maxValue = axisCalculation.IsLogarithmic() ? axisCalculation.ToScaleValue(axisCalculation.MaxValue()) : axisCalculation.MaxValue();
		double minValue = axisCalculation.IsLogarithmic() ? axisCalculation.ToScaleValue(axisCalculation.MinValue()) : axisCalculation.MinValue();
		double majorUnit = axisCalculation.IsLogarithmic() ? axisCalculation.ToScaleValue(axisCalculation.MajorUnit()) : axisCalculation.MajorUnit();
        // digitInterval takes the largest significant-digit count among max, min and unit. Below
        // 15 it turns on both the spacing test and the rounding of label values.
        int digitMaxValue = DrawingUtils.GetSignificantDigits(maxValue);
        int digitMinValue = DrawingUtils.GetSignificantDigits(minValue);
        int digitInterval = DrawingUtils.GetSignificantDigits(majorUnit);
        if (digitMaxValue > digitInterval)
            digitInterval = digitMaxValue;
        if (digitMinValue > digitInterval)
            digitInterval = digitMinValue;
        if (!axisCalculation.IsReversed())
        {
            // InitLabelTexts must run before the loop, which writes LabelTexts[v] only for labels
            // it actually draws.
            axisCalculation.InitLabelTexts(values.Count);

			for (int v = values.Count - 1; v >= 0; v--)
			{
				// Same rebuilt position as the vertical ticks: min + unit * (count - 1 - v), so
				// index count-1 holds the minimum.
				double pixelValue = minValue + majorUnit * (values.Count - 1 - v);

				if (digitInterval < 15)
					if (v - 1 > 0)
					{
						// Same relative spacing test as the ticks. The forward-looking branch also
						// needs more than two values, so a two-value axis always labels index 0.
						if (System.Math.Abs(DrawingUtils.SubtractWithPrecision(majorUnit, System.Math.Abs(DrawingUtils.SubtractWithPrecision(Convert.ToDouble(values[v]), Convert.ToDouble(values[v - 1]))))) / majorUnit > Epsilon)
							continue;
					}
					else if (v + 1 < values.Count && values.Count > 2 && System.Math.Abs(DrawingUtils.SubtractWithPrecision(majorUnit, System.Math.Abs(DrawingUtils.SubtractWithPrecision(Convert.ToDouble(values[v]), Convert.ToDouble(values[v + 1]))))) / majorUnit > Epsilon)
						continue;


				float y = (float)(assit.Y + ((maxValue - pixelValue) / (maxValue - minValue) * assit.Height));
                // A label is drawn only when its y is not above the plot top and TickLabelPosition
                // is not 0.
                if (!(y < assit.Y) && axisCalculation.TickLabelPosition != 0)
                {
                    double value3;
                    if (digitInterval < 15)
                    {
                        // Sums built as min + unit * k are rounded to digitInterval digits before
                        // formatting, which keeps float noise out of the text.
                        pixelValue = DrawingUtils.RoundToPrecision(pixelValue, digitInterval);
                    }
                    if (axisCalculation.IsLogarithmic())
                    {
                        // On log axes the scale-space value is turned back into a data value with
                        // FromScaleValue before it is formatted.
                        value3 = axisCalculation.FromScaleValue(pixelValue);
                    }
                    else
                        value3 = pixelValue;
                    if (axisCalculation.UseFixedFormat())
                    {
                        // A fixed format replaces the format string with a string-table entry.
                        // Only non-fixed, linear values are scaled by the display unit.
                        textColor = StringTable.GetString(-301414678);
                    }
                    else
                        if (!axisCalculation.IsLogarithmic())
                            value3 *= System.Math.Pow(10, axisCalculation.GetGridFormat().GetDisplayUnitExponent());
                    Color c = axisFont.GetFontColor();
                    string line = string.Empty;

                    if (isRichText)
                    {
                        // Without tick-label bins, or on a histogram, the value is formatted from
                        // print settings and the series format. Otherwise FormatCellValue formats
                        // it.
                        if (axisTickLabels == null || axisassit.GetChartKind() == ChartType2.Histogram)
                        {
                            line = DataLabelRenderer.FormatValue(axisassit.GetPrintSettings(), value3, textColor, lineVisible, axisassit.IsEnabledFlag());
                            c = DataLabelRenderer.ResolveLabelColor(value3, textColor, c, axisCalculation);
                        }
                        else
                        {
                            line = FormatCellValue(axisCalculation, value3);
                            c = DataLabelRenderer.ResolveLabelColor(value3, axisFont.GetDisplayText(), c, axisCalculation);
                        }
                    }
                    else
                    {
                        line = FormatCellValue(axisCalculation, value3);
                        c = DataLabelRenderer.ResolveLabelColor(value3, axisFont.GetDisplayText(), c, axisCalculation);

                    }
                    // The rectangle width is ValueLabelWidth minus tickSpace plus hoffset.
                    // tickSpace already contains hoffset, so the width ends up as ValueLabelWidth
                    // minus the ticks and spacing.
                    RectangleF rect1 = new RectangleF(labelX, y - kOffSet, axisCalculation.ValueLabelWidth - tickSpace + hoffset, axisCalculation.ValueLabelHeight);
                    // Records the measured bounds of this label through GetFormatTwo() before the
                    // rectangle is adjusted below.
                    LayoutLabelText(axisCalculation, line, rect1);
					// Except next to the axis, the rectangle gains one pixel of width. For
					// right-aligned text it also moves one pixel left, so the right edge stays
					// put.
					if (axisCalculation.TickLabelPosition != 3)
					{
						if (x == TextAlignment.Right)
						{
							rect1.X -= 1;
							rect1.Width += 1;
						}
						if (x == TextAlignment.Left)
							rect1.Width += 1;
					}
					DrawRotatedTextWithFormat(axis, Rectangle.Round(rect1), line, axisFont.GetRotationAngle(), axisFont.GetCellsFont() as TextOptions
                        , axisFont.GetDrawingFont(), c, x, TextAlignment.Center, StringFormat.GenericTypographic, axisassit.IsEnabled());
                    // Only drawn labels are stored, so skipped indexes keep whatever
                    // InitLabelTexts put there.
                    axisCalculation.LabelTexts[v] = line;
                }
            }
        }
        else
        {
            // Reversed axis: values come directly from TickValues, and y grows downward from the
            // minimum at the top.
            axisCalculation.InitLabelTexts(values.Count);

			for (int v = 0; v < values.Count; v++)
			{
				double pixelValue = Convert.ToDouble(values[v]);

				if (v - 1 > 0)
				{
					if (System.Math.Abs(DrawingUtils.SubtractWithPrecision(majorUnit, System.Math.Abs(DrawingUtils.SubtractWithPrecision(pixelValue, Convert.ToDouble(values[v - 1]))))) / majorUnit > Epsilon)
						continue;
				}
				else if (v + 1 < values.Count && System.Math.Abs(DrawingUtils.SubtractWithPrecision(majorUnit, System.Math.Abs(DrawingUtils.SubtractWithPrecision(pixelValue, Convert.ToDouble(values[v + 1]))))) / majorUnit > Epsilon)
					continue;
				// Unlike the forward branch, there is no check here that y lies below the plot
				// top.
				float y = (float)(assit.Y + ((pixelValue - minValue) / (maxValue - minValue) * assit.Height));
				if (axisCalculation.TickLabelPosition != 0)
				{
					double value4;
					if (digitInterval < 15)
					{
						pixelValue = DrawingUtils.RoundToPrecision(pixelValue, digitInterval);
					}
					if (axisCalculation.IsLogarithmic())
					{
						value4 = axisCalculation.FromScaleValue(pixelValue);
					}
					else
						value4 = pixelValue;
					if (axisCalculation.UseFixedFormat())
					{
						textColor = StringTable.GetString(-301414678);
					}
					else
						if (!axisCalculation.IsLogarithmic())
							value4 *= System.Math.Pow(10, axisCalculation.GetGridFormat().GetDisplayUnitExponent());
					string line1 = string.Empty;
					Color c = axisFont.GetFontColor();
					// On this reversed path, rich text always uses DataLabelRenderer.FormatValue,
					// with no tick-label-bin or histogram branch.
					if (isRichText)
					{
						line1 = DataLabelRenderer.FormatValue(axisassit.GetPrintSettings(), value4, textColor, lineVisible, axisassit.IsEnabledFlag());
						c = DataLabelRenderer.ResolveLabelColor(value4, textColor, c, axisCalculation);
					}
					else
					{
						line1 = FormatCellValue(axisCalculation, value4);
						c = DataLabelRenderer.ResolveLabelColor(value4, axisFont.GetDisplayText(), c, axisCalculation);
					}
					// This width is ValueLabelWidth minus tickSpace, without the extra hoffset
					// added on the forward path.
					RectangleF rect1 = new RectangleF(labelX, y - kOffSet, axisCalculation.ValueLabelWidth - tickSpace, axisCalculation.ValueLabelHeight);
					LayoutLabelText(axisCalculation, line1, rect1);
					if (axisCalculation.TickLabelPosition != 3)
					{
						if (x == TextAlignment.Right)
						{
							rect1.X -= 1;
							rect1.Width += 1;
						}
						if (x == TextAlignment.Left)
							rect1.Width += 1;
					}
					DrawRotatedTextWithFormat(axis, Rectangle.Round(rect1), line1, axisFont.GetRotationAngle(), axisFont.GetCellsFont() as TextOptions
						, axisFont.GetDrawingFont(), c, x, TextAlignment.Center, StringFormat.GenericTypographic, axisassit.IsEnabled());
					axisCalculation.LabelTexts[v] = line1;
				}
			}
        }
        // Applies the chart bounds X and Y set above, after every label has been drawn.
        coordinatePoint.RefreshLayout();

    }

    /// <summary>
    /// Allocates an array with one slot per tick value and calls UpdateLabels on the scale. The
    /// array is not filled here, so every element it returns is null.
    /// </summary>
    internal static string[] CreateLabelArray(ChartAxisScale axisCalculation)
    {
        string[] it = new string[axisCalculation.TickValues.Count];
        axisCalculation.UpdateLabels();
        return it;
    }

    /// <summary>
    /// Measures label text and stores its bounds through GetFormatTwo().SetLabelBounds. It does
    /// nothing when that format's layout type is 0.
    /// </summary>
    private static void LayoutLabelText(ChartAxisScale axisCalculation, string value, RectangleF axisBound)
    {
        if (axisCalculation.GetFormatTwo().GetLayoutType() != 0)
        {
            Size ats;
            string text=value;
            RenderContext graphics = axisCalculation.GetBaseObject().Mode();
            ShapeTextFormat iaFont = axisCalculation.GetTextFormat();
            ats = TextLayout.MeasureText(graphics, text, iaFont.GetRotationAngle(), iaFont.GetDrawingFont(), axisCalculation.GetBaseObject().GetSecondaryPlotArea().Bounds.Size, 
                TextAlignment.Center, TextAlignment.Center, iaFont.GetLayoutMode(), axisCalculation.GetBaseObject().IsEnabled());
            RectangleF empty = RectangleF.Empty;
            // Unrotated text: the measured box is centred horizontally and bottom-aligned in
            // axisBound. A 100×20 bound at (10,5) with text 40×12 gives (40,13,40,12).
            if (iaFont.GetRotationAngle() == 0)
            {
                SizeF tree = DrawingUtils.MeasureTextAntiAliasBounds(graphics, axisCalculation.GetBaseObject().IsEnabled(), text, iaFont.GetDrawingFont(), axisBound.Size);
                empty = new RectangleF(axisBound.X + (axisBound.Width - tree.Width) / 2f, axisBound.Y + (axisBound.Height - tree.Height), tree.Width, tree.Height);
            }
            else if (System.Math.Abs(iaFont.GetRotationAngle()) % 90 == 0)
            {
                
                SizeF treeBound = DrawingUtils.MeasureTextAntiAliasBounds(graphics, axisCalculation.GetBaseObject().IsScaled, text, iaFont.GetDrawingFont(), new SizeF(axisBound.Height, axisBound.Width));
                empty = new RectangleF(axisBound.X, axisBound.Y, treeBound.Height, treeBound.Width);
                
            }
            else
            {
                // Any other angle stores the whole bound unchanged.
                empty = new RectangleF(axisBound.X, axisBound.Y, axisBound.Width, axisBound.Height);
            }

            axisCalculation.GetFormatTwo().SetLabelBounds(empty);
        }
    }

#pragma warning disable 0618
    
    /// <summary>
    /// Draws one major tick as a horizontal segment at yPixel. The segment goes right of referedX,
    /// left of it, or both, depending on the tick mark type, the axis kind and whether the axis
    /// from SelectAxisForType is crossed.
    /// </summary>
    private static void DrawAxisLine(RenderContext axis, ChartAxisScale axisCalculation, bool categoryAxis, float referedX, float yPixel)
    {
        ChartAxisScale axisCalculation2 = SelectAxisForType(axisCalculation);
        bool gridLineShowFirst = false, gridLineShowSecond = false;
        // Side rules: Inside draws to the right on a value axis and to the left on a category
        // axis. Outside does the opposite. A crossed companion axis swaps either result. Cross
        // draws both sides, and any other type draws nothing.
        switch (axisCalculation.GetMajorTickMark())
        {
            case TickMarkType2.Inside:						//inside
                gridLineShowFirst = true;
                if (categoryAxis)
                {
                    gridLineShowFirst = false;
                    gridLineShowSecond = true;
                }
                if (axisCalculation2.IsCrossed)
                {
                    if (categoryAxis)
                    {
                        gridLineShowFirst = true;
                        gridLineShowSecond = false;
                    }
                    else
                    {
                        gridLineShowFirst = false;
                        gridLineShowSecond = true;
                    }
                }
                break;
            case TickMarkType2.Outside:						//outside
                gridLineShowSecond = true;
                if (categoryAxis)
                {
                    gridLineShowSecond = false;
                    gridLineShowFirst = true;
                }
                if (axisCalculation2.IsCrossed)
                {
                    if (categoryAxis == false)
                    {
                        gridLineShowFirst = true;
                        gridLineShowSecond = false;
                    }
                    else
                    {
                        gridLineShowFirst = false;
                        gridLineShowSecond = true;
                    }
                }
                break;
            case TickMarkType2.Cross:						//cross
                gridLineShowFirst = true;
                gridLineShowSecond = true;
                break;
        }
        // The first side spans referedX to referedX plus MajorTickLength(), and the second spans
        // the same length to the left.
        if (gridLineShowFirst)
            axisCalculation.GetFormatOne().DrawLine(referedX, yPixel, referedX + axisCalculation.MajorTickLength(), yPixel);
        if (gridLineShowSecond)
            axisCalculation.GetFormatOne().DrawLine(referedX - axisCalculation.MajorTickLength(), yPixel, referedX, yPixel);
    }

    /// <summary>
    /// Draws evenly spaced minor tick segments along a vertical span from minY to maxY at x =
    /// referedY. It uses the same side rules as the major ticks, applied to the minor tick mark
    /// type.
    /// </summary>
    private static void DrawGridLines(RenderContext axis, ChartAxisScale axisCalculation, bool categoryAxis, float referedY, float minY,
        float maxY)
    {
        // With no minor tick mark, the method returns before any spacing is computed.
        if (axisCalculation.GetMinorTickMark() == TickMarkType2.None)
        {
            return;
        }
        bool gridLineShowFirst, gridLineShowSecond;
        float yPixel, difHeight;

        ChartAxisScale axisCalculation2 = SelectAxisForType(axisCalculation);
        gridLineShowFirst = false;
        gridLineShowSecond = false;
        switch (axisCalculation.GetMinorTickMark())
        {
            case TickMarkType2.Inside:						//inside
                gridLineShowFirst = true;
                if (categoryAxis)
                {
                    gridLineShowFirst = false;
                    gridLineShowSecond = true;
                }
                if (axisCalculation2.IsCrossed)
                {
                    if (categoryAxis)
                    {
                        gridLineShowFirst = true;
                        gridLineShowSecond = false;
                    }
                    else
                    {
                        gridLineShowFirst = false;
                        gridLineShowSecond = true;
                    }
                }
                break;
            case TickMarkType2.Outside:						//outside
                gridLineShowSecond = true;
                if (categoryAxis)
                {
                    gridLineShowSecond = false;
                    gridLineShowFirst = true;
                }
                if (axisCalculation2.IsCrossed)
                {
                    if (categoryAxis == false)
                    {
                        gridLineShowFirst = true;
                        gridLineShowSecond = false;
                    }
                    else
                    {
                        gridLineShowFirst = false;
                        gridLineShowSecond = true;
                    }
                }
                break;
            case TickMarkType2.Cross:						//cross
                gridLineShowFirst = true;
                gridLineShowSecond = true;
                break;
        }
        // Pixel step per minor unit. With min 0, max 10, minor unit 2 and a span of 0 to 100, the
        // step is 20.
        difHeight = (float)(((axisCalculation.MinorUnit()) / (axisCalculation.MaxValue() - axisCalculation.MinValue())) * (maxY - minY));

        // Forward axes start at the bottom (maxY) and step upward, and reversed axes start at minY
        // and step down. Both begin at an end of the span.
        if (axisCalculation.IsReversed() == false)
        {
            yPixel = maxY;
            difHeight = -difHeight;
        }
        else
        {
            yPixel = minY;
        }

        // do-while always draws the first tick, then continues while yPixel stays within the span.
        // The example above draws at 100, 80 and so on down to 0, which is six ticks.
        do
        {
            if (gridLineShowFirst)
                axisCalculation.GetFormatOne().DrawLine(referedY, yPixel, referedY + axisCalculation.MinorTickLength(), yPixel);
            if (gridLineShowSecond)
                axisCalculation.GetFormatOne().DrawLine(referedY - axisCalculation.MinorTickLength(), yPixel, referedY, yPixel);
            yPixel += difHeight;
        } while (minY <= yPixel && yPixel <= maxY);
    }

    /// <summary>
    /// Draws minor ticks on a log axis between two adjacent major ticks, given as scale-space
    /// values v1 and v2. Ticks go at whole multiples of a step equal to one LogBase-th of v1's data
    /// value.
    /// </summary>
    private static void DrawMinorGridLines(RenderContext axis, ChartAxisScale axisCalculation, bool categoryAxis, float referedY, float minY,
        float maxY, double v1, double v2)
    {
        // As with linear minor ticks, the None type draws nothing.
        if (axisCalculation.GetMinorTickMark() == TickMarkType2.None)
        {
            return;
        }
        bool gridLineShowFirst, gridLineShowSecond;
        double currentPixelValue, currentValue, step;

        float yPixel;

        ChartAxisScale axisCalculation2 = SelectAxisForType(axisCalculation);
        gridLineShowFirst = false;
        gridLineShowSecond = false;

        switch (axisCalculation.GetMinorTickMark())
        {
            case TickMarkType2.Inside:						//inside
                gridLineShowFirst = true;
                if (categoryAxis)
                {
                    gridLineShowFirst = false;
                    gridLineShowSecond = true;
                }
                if (axisCalculation2.IsCrossed)
                {
                    if (categoryAxis)
                    {
                        gridLineShowFirst = true;
                        gridLineShowSecond = false;
                    }
                    else
                    {
                        gridLineShowFirst = false;
                        gridLineShowSecond = true;
                    }
                }
                break;
            case TickMarkType2.Outside:						//outside
                gridLineShowSecond = true;
                if (categoryAxis)
                {
                    gridLineShowSecond = false;
                    gridLineShowFirst = true;
                }
                if (axisCalculation2.IsCrossed)
                {
                    if (categoryAxis == false)
                    {
                        gridLineShowFirst = true;
                        gridLineShowSecond = false;
                    }
                    else
                    {
                        gridLineShowFirst = false;
                        gridLineShowSecond = true;
                    }
                }
                break;
            case TickMarkType2.Cross:						//cross
                gridLineShowFirst = true;
                gridLineShowSecond = true;
                break;
        }

        // pV and nV are the data values of the interval ends. The loop places ticks above pV and
        // below nV.
        double pV = axisCalculation.FromScaleValue(v2);
        double nV = axisCalculation.FromScaleValue(v1);

        // With nV = 100 and LogBase() = 10, the step is 10, so candidates run 10, 20, and so on up
        // to 90 while they stay below 95.
        step = nV / axisCalculation.LogBase();

        currentValue = step;

        if (axisCalculation.IsReversed() == false)
        {
            // The margins of half a step below nV and 0.4 step above pV keep ticks off the major
            // ticks themselves. With pV = 10, ticks are drawn at 20 through 90, which is eight
            // ticks.
            for (; currentValue < nV - step * 0.5; currentValue += step)
            {
                if (currentValue > (pV + step * 0.4))
                {
                    // The position is linear in scale space between ScaleMin() and ScaleMax() and
                    // is measured upward from maxY on forward axes.
                    currentPixelValue = (axisCalculation.ToScaleValue(currentValue) - axisCalculation.ScaleMin()) * (maxY - minY) /
                                        (axisCalculation.ScaleMax() - axisCalculation.ScaleMin());
                    yPixel = (float)(maxY - currentPixelValue);
                    if (gridLineShowFirst)
                        axisCalculation.GetFormatOne().DrawLine(referedY, yPixel, referedY + axisCalculation.MinorTickLength(), yPixel);
                    if (gridLineShowSecond)
                        axisCalculation.GetFormatOne().DrawLine(referedY - axisCalculation.MinorTickLength(), yPixel, referedY, yPixel);
                }
            }
            // The forward branch returns here, so the while loop below runs only for reversed
            // axes.
            return;
        }

        while (currentValue < nV - step * 0.5)
        {
            if (currentValue > (pV + step * 0.4))
            {
                currentPixelValue = (axisCalculation.ToScaleValue(currentValue) - axisCalculation.ScaleMin()) * (maxY - minY) /
                                    (axisCalculation.ScaleMax() - axisCalculation.ScaleMin());
                // Reversed axes measure the same scale-space offset downward from minY.
                yPixel = (float)(minY + currentPixelValue);
                if (gridLineShowFirst)
                    axisCalculation.GetFormatOne().DrawLine(referedY, yPixel, referedY + axisCalculation.MinorTickLength(), yPixel);
                if (gridLineShowSecond)
                    axisCalculation.GetFormatOne().DrawLine(referedY - axisCalculation.MinorTickLength(), yPixel, referedY, yPixel);
            }
            currentValue += step;
        }
    }
    
    /// <summary>
    /// Lays out category labels in equal slots across assit and draws each one with alignment
    /// chosen by label position, rotation and layout mode. plus caps the index into node data: any
    /// index above it reads entry 0. acrossCategory is not read here.
    /// </summary>
    internal static void DrawCategoryLabels(RenderContext axis, ChartAxisScale axisCalculation, bool categoryAxis, float yPixel, Rectangle assit, int plus,
        bool acrossCategory)
    {
        if (DrawingUtils.IsEmptyRectangle(assit))
        {
            return;
        }
        float labelTop = 0f;
        TextAlignment defaultVerticalAlignment = TextAlignment.Top;
        float offset = 0f;
        // The text format's offset separates labels from the axis whenever labels are shown at
        // all.
        if (axisCalculation.TickLabelPosition != 0)
        {
            offset += axisCalculation.GetTextFormat().GetOffset();
        }
        float labelAnchorY = 0f;
        if (axisCalculation.TickLabelPosition == 1)//low
        {
            // Low: labels hang below the plot, with their top at the bottom edge plus the offset.
            labelTop = assit.Bottom + offset;
            labelAnchorY = assit.Bottom + offset;
        }
        else if (axisCalculation.TickLabelPosition == 2)//high
        {
            // High: labels sit above the plot and align to their bottom. labelAnchorY marks the
            // edge nearest the axis.
            defaultVerticalAlignment = TextAlignment.Bottom;
            labelTop = assit.Y - offset - axisCalculation.CategoryLabelHeight;
            labelAnchorY = assit.Y - offset;
        }
        else if (axisCalculation.TickLabelPosition == 3)//next to axis
        {
            // Next to the axis at yPixel: on a category axis labels sit above it, bottom aligned,
            // and otherwise they sit below it.
            if (categoryAxis)
            {
                labelTop = yPixel - offset - axisCalculation.CategoryLabelHeight;
                labelAnchorY = yPixel - offset;
                defaultVerticalAlignment = TextAlignment.Bottom;
            }
            else
            {
                labelTop = yPixel + offset;
                labelAnchorY = yPixel + offset;
            }
        }
        ChartTitle axisassit = axisCalculation.GetBaseObject();
        axisassit.GetCanvas();
        ShapeTextFormat axisFont = axisCalculation.GetTextFormat();
        ArrayList tagsValues;
        ArrayList[] subTagsValues;
        // Category type 0 reads the primary category nodes, and any other type reads the secondary
        // ones.
        if (axisCalculation.GetCategoryType() == 0)
        {
            tagsValues = axisassit.GetCanvas().GetCategoryNodes();
            subTagsValues = axisassit.GetCanvas().GetCategoryLevels();
        }
        else
        {
            tagsValues = axisassit.GetCanvas().GetSecondaryCategoryNodes();
            subTagsValues = axisassit.GetCanvas().GetSecondaryCategoryLevels();
        }
		ColumnBinning axisTickLabels = axisassit.TickLabels;
		// The number of labels comes from the tick-label bins, not from TickValues. Indexes beyond
		// TickValues.Count are not drawn.
		int labelCount = axisTickLabels.BinCount;
		float divisions;
		// Labels between categories, or with the legend visible, use one slot per label. Otherwise
		// labels sit on tick marks, so there is one slot fewer, at least one, plus half a slot
		// when HasHalfCategoryShift is set.
		if (axisCalculation.IsBetweenCategories() || axisassit.IsLegendVisible())
		{
			divisions = labelCount;
		}
		else
		{
			divisions = labelCount - 1;
			if (divisions == 0f)
			{
				divisions = 1f;
			}
			if (axisCalculation.HasHalfCategoryShift)
			{
				divisions += 0.5f;
			}
		}
		// Slot width. With width 300 and 3 labels between categories it is 100. On ticks, 3 labels
		// give 2 divisions and a width of 150.
		double apl = (double)assit.Width / (double)divisions;
        float xStart;
        SizeF perSize2 = new SizeF(axisCalculation.CategoryLabelWidth, axisCalculation.CategoryLabelHeight);
        axisCalculation.InitLabelTexts(labelCount);
		for (int v = 0; v < labelCount; v++)
		{
			// tempValue is the right edge of slot v. When labels sit on ticks, it moves back half
			// a slot so the label centres on the tick.
			double tempValue = (v + 1) * apl;
			if (!(axisCalculation.IsBetweenCategories() || axisCalculation.GetBaseObject().IsLegendVisible()))
			{
				tempValue -= apl / 2.0;
			}
			float xPixel;
			if (!axisCalculation.IsReversed())
			{
				// xStart is the slot's left edge and xPixel its centre. Between categories, v = 1
				// gives xStart = X + 100 and xPixel = X + 150. On ticks, v = 0 gives xPixel = X.
				xStart = (float)(assit.X + tempValue - apl);
				xPixel = (float)(assit.X + tempValue - apl / 2.0);
			}
			else
			{
				// A reversed axis mirrors from the right edge: between categories, v = 0 gives
				// xStart = X + 200 and xPixel = X + 250.
				xStart = (float)(assit.X + assit.Width - tempValue);
				xPixel = (float)(assit.X + assit.Width - tempValue + apl / 2.0);
			}
			// id indexes tag nodes, TickValues and LabelSizes, while v indexes Labels and
			// LabelTexts. Past plus they part ways, and id falls back to 0.
			int id = v;
            if (v > plus)
            {
                id = 0;
            }
            if (axisCalculation.TickLabelPosition != 0 && v < axisCalculation.TickValues.Count)
            {
                string line = string.Empty;
                Color color = axisFont.GetFontColor();
                string line2 = string.Empty;
                // The node's format code is passed to ResolveLabelColor. Update runs on the node
                // only when v is within the tag list.
                line2 = v < tagsValues.Count ? ((ChildNode2)tagsValues[id]).GetFormatCode() : string.Empty;
                if (v < tagsValues.Count)
                    ((ChildNode2)tagsValues[id]).Update();

                line = axisTickLabels.Labels[v];
                axisCalculation.LabelTexts[v] = line;
				color = DataLabelRenderer.ResolveLabelColor(axisCalculation.TickValues[id], line2, color, axisCalculation);
                // The label height is the smaller of CategoryLabelHeight and the measured text
                // height.
                float height1 = (float)axisCalculation.CategoryLabelHeight;
                Size labelSize = TextLayout.MeasureText(axis, line, axisFont.GetRotationAngle(), axisFont.GetDrawingFont(), perSize2, TextAlignment.Center,
                    TextAlignment.Center, axisFont.GetLayoutMode(), axisassit.IsEnabled());
                if (labelSize.Height < axisCalculation.CategoryLabelHeight)
                {
                    height1 = labelSize.Height;
                }
                // The label box has CategoryLabelWidth and is centred on the slot centre, which is
                // xStart plus half the slot width.
                RectangleF labelBounds = new RectangleF((float)(xStart + apl / 2.0 - axisCalculation.CategoryLabelWidth / 2f), labelTop, axisCalculation.CategoryLabelWidth, height1);
                // The split runs decide later, for angles other than 0 and ±90, whether the plain
                // or the options-aware title drawer is used.
                ArrayList calInfos = DrawingUtils.SplitTextRuns(line, axisFont.GetTextDirection(), axisFont.GetCellsFont(), false);
                // With a non-zero layout mode the text is wrapped, measured within labelBounds,
                // centred on xPixel and drawn from labelTop.
                if (axisFont.GetLayoutMode() != 0)
                {
                    Size wrappedSize = TextLayout.MeasureText(axis, line, axisFont.GetRotationAngle(), axisFont.GetDrawingFont(), labelBounds.Size, TextAlignment.Center, TextAlignment.Center, axisFont.GetLayoutMode(), axisassit.IsEnabled());
                    TextLayout.DrawWrappedText(axis, line, axisFont.GetDrawingFont(), color, xPixel - wrappedSize.Width / 2f, labelTop, (float)wrappedSize.Width, (float)wrappedSize.Height, axisFont.GetLayoutMode(), axisCalculation.GetLabelFormat().GetTextDirection(), axisFont.GetCellsFont());
                }
                else
                {
                    if (axisFont.GetRotationAngle() == 0 || axisFont.GetRotationAngle() == 90 || axisFont.GetRotationAngle() == -90)
                    {
                        TextAlignment horizontalAlignment = TextAlignment.Center;
                        TextAlignment verticalAlignment = TextAlignment.Center;
                        if (axisFont.GetRotationAngle() == 90 || axisFont.GetRotationAngle() == -90)
                        {
                            Size rotatedSize = TextLayout.MeasureText(axis, line, axisFont.GetRotationAngle(), axisFont.GetDrawingFont(), labelBounds.Size, horizontalAlignment, verticalAlignment, axisFont.GetLayoutMode(), axisassit.IsEnabled());
                            // realBound measures the ink in the swapped size, so its width is the
                            // vertical extent of the text once rotated.
                            SizeF realBound = DrawingUtils.MeasureTextAntiAliasBounds(axis, axisassit.IsEnabled(), line, axisFont.GetDrawingFont(), new SizeF(labelBounds.Height, labelBounds.Width));

                            // On EMF output an empty measurement falls back to the rotated height
                            // and the font height, which keeps the offsets below valid.
                            if (axisassit.GetImageOptions().ImageType == ImageType.Emf || axisassit.GetImageOptions().ImageType == ImageType.OfficeCompatibleEmf)
                            {
                                if (realBound.Width == 0 || realBound.Height == 0)
                                    realBound = new SizeF(rotatedSize.Height, axisFont.GetDrawingFont().Height);
                            }
                            RectangleF rotatedRect = new RectangleF((float)(xStart + apl / 2.0 - rotatedSize.Width / 2f), labelTop, (float)rotatedSize.Width, (float)rotatedSize.Height);
                            // isWide marks text whose rotated width is at least twice its ink
                            // height, as happens with multi-line text. Such text is neither
                            // shifted up nor narrowed.
                            bool isWide = rotatedSize.Width >= realBound.Height * 2f;
                            if (axisCalculation.TickLabelPosition == 2)
                            {
                                // High: the box ends at the anchor and then moves down by half the
                                // gap between the measured height and the ink, so the ink meets
                                // the anchor.
                                rotatedRect.Y = labelAnchorY - rotatedSize.Height;
                                rotatedRect.Y += (rotatedSize.Height - realBound.Width) / 2f;
                            }
                            else
                            {
                                if (!isWide)
                                    rotatedRect.Y -= ((rotatedSize.Height - realBound.Width) / 2f);

                                // Other positions clamp the box so its bottom stays at least one
                                // pixel inside the area given by the base object's text format.
                                if (rotatedRect.Bottom > axisassit.GetTextFormat().GetTop() + axisassit.GetTextFormat().GetHeight() - 1)
                                {
                                    rotatedRect.Y = axisassit.GetTextFormat().GetTop() + axisassit.GetTextFormat().GetHeight() - 1 -
                                                    rotatedRect.Height;
                                }
                            }
                            // A box narrower than its measured height is widened to the ink height
                            // plus one pixel.
                            if (rotatedRect.Width < rotatedSize.Height && isWide == false)
                            {
                                rotatedRect.Width = realBound.Height + 1f;
                            }
                            // Stored bounds use the unrotated labelBounds, not rotatedRect.
                            LayoutLabelText(axisCalculation, line, labelBounds);
                            DrawTextInRectangleF(axis, rotatedRect, line, axisFont.GetRotationAngle(), axisFont.GetDrawingFont(), color, horizontalAlignment, verticalAlignment);
                        }
                        else
                        {
                            verticalAlignment = defaultVerticalAlignment;
                            RectangleF labelRect = new RectangleF(labelBounds.X, labelBounds.Y, labelBounds.Width, labelBounds.Height);
                            // A positive preset size from LabelSizes[id] replaces the computed box
                            // size for unrotated labels.
                            if (axisCalculation.LabelSizes != null)
                            {
                                Size presetSize = axisCalculation.LabelSizes[id];
                                if (presetSize.Width > 0 && presetSize.Height > 0)
                                {
                                    labelRect.Width = (float)presetSize.Width;
                                    labelRect.Height = (float)presetSize.Height;
                                }
                            }
                            LayoutLabelText(axisCalculation, line, labelRect);
                            float lineRatio = (float)labelRect.Height / axisFont.GetDrawingFont().Height;
                            // An unrotated, centred label under 1.5 lines tall that is narrower
                            // than its slot grows to the slot width around the same centre. A
                            // 60-wide box in a 100-wide slot moves 20 left and becomes 100 wide.
                            if (axisFont.GetRotationAngle() == 0 && lineRatio < 1.5f && horizontalAlignment == TextAlignment.Center && apl > labelRect.Width)
                            {
                                labelRect.X -= ((float)apl - labelRect.Width) / 2f;
                                labelRect.Width = (float)apl;
                            }
                            // When the font is TextOptions, a font built from its Latin name at
                            // the same size and style is used, and the using block disposes it
                            // after drawing.
                            TextOptions textOptions = axisFont.GetCellsFont() as TextOptions;
                            if (textOptions != null)
                            {
                                MeasuredFont measuredFont = new MeasuredFont(textOptions.LatinName, axisFont.GetDrawingFont().Size, axisFont.GetDrawingFont().Style);
                                using (var labelFont = measuredFont.CreateFont(true))
                                {
                                    DrawTextInRectangleF(axis, labelRect, line, axisFont.GetRotationAngle(), labelFont, color, horizontalAlignment, verticalAlignment);
                                }
                            }
                            else
                            {
                                DrawTextInRectangleF(axis, labelRect, line, axisFont.GetRotationAngle(), axisFont.GetDrawingFont(), color, horizontalAlignment, verticalAlignment);
                            }
                        }
                    }
					else if (calInfos.Count == 0)
                    {
                        // Other angles with no split runs go to DrawAxisTitle at the slot centre
                        // and anchor. Labels with runs use the variant that also takes the text
                        // format.
                        DrawAxisTitle(axisassit.Mode(), axisCalculation.GetBaseObject(), line, new PointF(xPixel, labelAnchorY), new SizeF(axisCalculation.CategoryLabelWidth, height1), axisFont.GetRotationAngle(), axisFont.GetDrawingFont(), color, axisCalculation.GetLabelShape());
                    }
                    else
                    {
                        DrawAxisTitleWithOptions(axisassit.Mode(), axisCalculation.GetBaseObject(), line, new PointF(xPixel, labelAnchorY), new SizeF(axisCalculation.CategoryLabelWidth, height1), axisFont.GetRotationAngle(), axisFont.GetDrawingFont(), color, axisCalculation.GetLabelShape(), axisFont);
                    }
                }
            }
        }
    }
#pragma warning restore 0618
}
