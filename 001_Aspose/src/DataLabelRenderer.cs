/*
 * Measures and draws the text labels attached to chart data points, and provides helpers for
 * rotated text, connector lines and value formatting. MeasureLabel and DrawLabel pick the category
 * source the same way, then build category, value and size strings from a point, and join them
 * with the series name according to the label's flags. MeasureLabel writes the label's unrotated
 * pixel size into label.bvld and its text through label.bvls(string). DrawLabel reads label.bvld
 * back to place its text box, so a point's label must be measured before it is drawn. Drawing
 * saves the graphics state first and restores it at the end, so any rotation or text hinting
 * applied for one label does not reach later drawing.
 */
#pragma warning disable 1591
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Text;
using Aspose.Cells.Charts;

/// <summary>
/// A struct with no instance state that only groups static helpers; callers use the type name
/// directly and never create an instance.
/// </summary>
internal struct DataLabelRenderer
{
    /// <summary>
    /// Pixel inset added above and below every label's text, and on each side of the legend key
    /// when one is shown. It is a mutable static, so changing it affects every label measured or
    /// drawn afterwards.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static int LabelPadding = 2;

    /// <summary>
    /// Returns the size of the label's bounding box after rotation, and stores the unrotated size
    /// in label.bvld for DrawLabel. It returns zero when label.bvls() is false or the point is
    /// hidden. A non-empty maxSize replaces the computed width and height limits. useRootCategory
    /// climbs each category to its topmost parent. binIndex selects a frequency for Histogram and
    /// ParetoLine series.
    /// </summary>
    static internal SizeF MeasureLabel(RenderContext context, ChartAxisScale axis, FormatConditionList seriesList, int seriesIndex, int pointIndex, int level, SizeF maxSize, bool useRootCategory, int binIndex)
    {
        var series = seriesList.GetConditionAt(seriesIndex);
        ChartTitle chart = series.GetHost();
        ChartElement3 point = series.GetSeriesCollection().opb(pointIndex);
        DataLabel3 label = point.GetLabel2();
        if (!label.bvls())
        {
            return new SizeF(0, 0);
        }

        if (IsLabelHidden(point))
        {
            return new SizeF(0, 0);
        }

        // The chart's bin data is kept here and used only for the ParetoLine value substitution
        // further down.
        ColumnBinning binning = chart.bugo;
        bool hasCategories = false;
        ArrayList categories;
        ArrayList displayCategories;
        // The primary axis takes its category list and its has-categories flag from the canvas's
        // ordered items and isDirty. The secondary axis uses the reverse items and isLocked.
        // displayCategories supplies the value that is shown, and it differs from categories only
        // when the secondary axis's bskr() is false and categories exist; the pending items are
        // used then.
        if (axis.bskj() == cnk.Primary)
        {
            hasCategories = chart.GetCanvas().isDirty;
            categories = chart.GetCanvas().GetOrderedItems();
            displayCategories = categories;
        }
        else
        {
            hasCategories = chart.GetCanvas().isLocked;
            categories = chart.GetCanvas().GetReverseItems();
            displayCategories = categories;
            if (!chart.GetSecondaryAxis().bskr() && hasCategories)
            {
                displayCategories = chart.GetCanvas().GetPendingItems();
            }
        }

        // The label's own number format and linked flag are the defaults. When useSourceFormat is
        // true, the branches below replace them with formats taken from the point or the category.
        string numberFormat = label.bvmj();
        bool isLinked = label.bvml();
        bool useSourceFormat = label.bvmk();

        bool isNegativeCategory = false;
        string seriesName = series.GetSeriesName();
        string categoryText = string.Empty;
        // Scatter and Bubble series have no category list, so the category text comes from the
        // point's own X value. With useSourceFormat, it is formatted a second time using the
        // point's label format, and that format decides whether the category is negative.
        if (IsExcludedType(series.aqgw()))
        {
            object xValue = point.GetValue();
            categoryText = FormatValue(chart.GetPrintSettings(), xValue, numberFormat, isLinked, chart.IsEnabledFlag());
            if (useSourceFormat)
            {
                categoryText = FormatValue(chart.GetPrintSettings(), xValue, point.GetLabel(), point.GetLinkedToSource(), chart.IsEnabledFlag());
                isNegativeCategory = IsNegativeValue(xValue, point.GetLabel());
            }
        }
        else if (hasCategories)
        {
            // Both the format and the linked flag fall back to an empty string and false when
            // pointIndex lies past the display list, so a short list never throws here.
            string categoryFormat = pointIndex < displayCategories.Count ? ((ChildNode2)displayCategories[pointIndex]).abdx() : string.Empty;
            bool categoryLinked = pointIndex < displayCategories.Count ? ((ChildNode2)displayCategories[pointIndex]).abdw() : false;

            // With useSourceFormat, the category's format replaces numberFormat for the rest of
            // the method. The tag branch and the first sizeText formatting further down read this
            // replaced value.
            if (useSourceFormat)
            {
                numberFormat = categoryFormat;
                isLinked = categoryLinked;
            }

            // The index must fall inside both lists. Otherwise the category text stays empty, and
            // the negative-category flag stays false.
            if (pointIndex < displayCategories.Count && pointIndex < categories.Count)
            {
                CategoryLabel category = (ChildNode2)categories[pointIndex];
                CategoryLabel displayCategory = (ChildNode2)displayCategories[pointIndex];
                // With useRootCategory, both the data category and the display category are
                // replaced by their topmost ancestor in the abdu() chain. On a multi-level axis,
                // the label then shows the outermost group instead of the leaf.
                if (useRootCategory)
                {
                    while (category.abdu() != null) category = category.abdu();
                    while (displayCategory.abdu() != null) displayCategory = displayCategory.abdu();
                }
                // The type of categoryValue decides which branch formats the text, but the text
                // itself is always built from displayValue.
                object categoryValue = category.abdv();
                object displayValue = displayCategory.abdv();

                // A double category is formatted directly. Waterfall charts first switch to the
                // category's own format from abdx(), and that switch also changes numberFormat for
                // the later value and size steps.
                if (categoryValue != null && Type.GetTypeCode(categoryValue.GetType()) == TypeCode.Double)
                {
                    if (chart.GetChartKind() == ChartType2.Waterfall)
                    {
                        numberFormat = category.abdx();
                    }
                    categoryText = FormatValue(chart.GetPrintSettings(), displayValue, numberFormat, isLinked, chart.IsEnabledFlag());

                }
                else if (AxisTickCalculator.TryConvertToInt(categoryValue, chart.IsEnabledFlag(), out int categoryNumber) == false && categoryNumber < 0)
                {
                    categoryText = string.Empty;
                }
                else
                {
                    categoryText = FormatValue(chart.GetPrintSettings(), displayValue, numberFormat, isLinked, chart.IsEnabledFlag());
                }

                if (useSourceFormat)
                {
                    isNegativeCategory = IsNegativeValue(categoryValue, numberFormat);
                }
            }
            else
            {
                categoryText = string.Empty;
            }
        }
        else
        {
            // With no category list, the axis's own bshk list is indexed. When pointIndex is out
            // of its range, the text is empty and the negative flag stays false.
            categoryText = (pointIndex < axis.bshk.Count ? FormatValue(chart.GetPrintSettings(), axis.bshk[pointIndex], numberFormat, isLinked, chart.IsEnabledFlag()) : string.Empty);
            if (pointIndex < axis.bshk.Count && useSourceFormat)
            {
                isNegativeCategory = IsNegativeValue(axis.bshk[pointIndex], numberFormat);
            }
        }

        // The value starts as point.GetMargin(). When valueAxis.bskp() is true, it passes through
        // valueAxis.bskc. Otherwise it is scaled by a power of ten: with GetGridFormat().bwjp()
        // equal to 3, the value 2.5 becomes 2500.
        var valueAxis = AxisPainter.SelectAxisForType(axis);
        bool isNegative = false, isZero = false;
        double value = point.GetMargin();
        value = (valueAxis.bskp()) ? valueAxis.bskc(value) : value;
        value = (valueAxis.bskp()) ? value : value * Math.Pow(10, valueAxis.GetGridFormat().bwjp());
        string valueText = string.Empty;
        // With useSourceFormat, the point's caption format supplies the text and also the negative
        // and zero flags. This keeps the label's colour consistent with the format that produced
        // its text.
        if (useSourceFormat)
        {
            valueText = FormatValue(chart.GetPrintSettings(), value, point.GetCaption(), point.GetShowCaption(), chart.IsEnabledFlag());
            isNegative = IsNegativeValue(value, point.GetCaption());
            isZero = IsZeroValue(value, point.GetCaption());
        }
        else
        {
            valueText = FormatValue(chart.GetPrintSettings(), value, numberFormat, isLinked, chart.IsEnabledFlag());
            isNegative = IsNegativeValue(value, numberFormat);
            isZero = IsZeroValue(value, numberFormat);
        }
        // A point for which IsTagMatch() is true shows its tag's string instead of the formatted
        // number. The colour flags are recomputed with numberFormat rather than the caption
        // format.
        if (point.IsTagMatch())
        {
            valueText = point.GetTag().ToString();
            isNegative = IsNegativeValue(value, numberFormat);
            isZero = IsZeroValue(value, numberFormat);
        }

        // ParetoLine and Histogram series show the bin count at binIndex. This happens only when
        // the frequency array exists and has more than binIndex entries, so an index past the
        // array keeps the formatted value.
        if (series.GetChartType() == ChartType2.ParetoLine && binning != null && binning.Frequencies != null && binning.Frequencies.Length > binIndex)
            valueText = NumberFormatter.aped(series.GetHost().bugo.Frequencies[binIndex]);
        if (series.GetChartType() == ChartType2.Histogram && series.GetHost().bugo != null && series.GetHost().bugo.Frequencies != null && series.GetHost().bugo.Frequencies.Length > binIndex)
            valueText = NumberFormatter.aped(series.GetHost().bugo.Frequencies[binIndex]);

        // The third text part formats point.GetSkew(). With useSourceFormat it is formatted again
        // using the point's description format and the IsGrouped2() flag, and that second result
        // replaces the first.
        string sizeText = FormatValue(chart.GetPrintSettings(), point.GetSkew(), numberFormat, isLinked, chart.IsEnabledFlag());
        if (useSourceFormat)
        {
            sizeText = FormatValue(chart.GetPrintSettings(), point.GetSkew(), point.GetDescription(), point.IsGrouped2(), chart.IsEnabledFlag());
        }

        string separator = label.bvmn();
        System.Drawing.Font font = label.bepg().aebt();
        TextAlignment horizontalAlignment = label.bvnc();
        TextAlignment verticalAlignment = label.bvnd();

        // The legend key keeps a zero size unless label.bvma() is true, so a label without a key
        // adds no key width below.
        SizeF legendKeySize = new SizeF(0, 0);
        if (label.bvma())
        {
            legendKeySize = new SizeF(label.bvlu(), label.bvlw());
        }
        // The default width limit is 20% of the chart width. The 48-pixel floor applies only to
        // Column and Bar100PercentStacked series whose aqfl() has fewer than 3 entries. For
        // example, a 200-pixel chart gives 40, which rises to 48. Bar and
        // ScatterConnectedByLinesWithoutDataMarker then set 80% and 30% of the width instead,
        // whatever the floor gave.
        double maxWidth = ((ChartElement)chart).Width * 0.2f;
        float minWidth = 48;
        if (maxWidth < minWidth)
        {
            if (series.GetChartType() == ChartType2.Column || series.GetChartType() == ChartType2.Bar100PercentStacked)
            {
                if (series.aqfl().Count < 3)
                {
                    maxWidth = minWidth;
                }
            }
        }
        if (series.GetChartType() == ChartType2.Bar)
        {
            maxWidth = ((ChartElement)chart).Width * 0.8f;
        }
        else if (series.GetChartType() == ChartType2.ScatterConnectedByLinesWithoutDataMarker)
        {
            maxWidth = ((ChartElement)chart).Width * 0.3f;
        }
        // The height limit is half the chart height. A caller-supplied maxSize overrides both
        // limits, but the rotation step that follows can change the width again.
        double maxHeight = ((ChartElement)chart).Height * 0.5f;
        if (maxSize != SizeF.Empty)
        {
            maxWidth = maxSize.Width;
            maxHeight = maxSize.Height;
        }

        // The C# remainder keeps the angle's sign (-45 % 90 is -45), which is why the absolute
        // value is tested. Angles within 4 degrees of a multiple of 90, such as 90 itself with
        // remainder 0, swap the width and height limits. For 60 degrees, the width becomes 0.2 ×
        // chart width × sin 60°, about 0.173 of the width; for 45 degrees, it is 0.2 × cos 45°,
        // about 0.141. These two branches use the chart width even when maxSize was given.
        double rotationRemainder = label.bvnb() % 90;
        if (label.bvnb() != 0)
        {
            double rotationAngle = label.bvnb() * Math.PI / 180;
            if (Math.Abs(rotationRemainder) > 86 || rotationRemainder == 0)
            {
                double swap = maxWidth;
                maxWidth = maxHeight;
                maxHeight = swap;
            }
            else if (Math.Abs(rotationRemainder) > 55)
            {
                maxWidth = ((ChartElement)chart).Width * 0.2f * Math.Abs(Math.Sin(rotationAngle));
            }
            else
            {
                maxWidth = ((ChartElement)chart).Width * 0.2f * Math.Abs(Math.Cos(rotationAngle));
            }
        }
        // When label.bvmr() is false, the width is set to 10000, so the text effectively never
        // wraps.
        if (!label.bvmr())
            maxWidth = 10000;

        SizeF layoutSize = new SizeF((float)maxWidth, (float)maxHeight);

        string text = string.Empty;
        // The stored label text is reset to null before rebuilding when there is no bvmy() object
        // or its ccfe flag is false.
        if (label.bvmy() == null || !label.bvmy().ccfe)
        {
            label.bvls((string)null);
        }
        Size textSize = Size.Empty;
        Color textColor = label.bepg().aebw();
        // This branch builds the text from the label's flags (bvmi() set, bvmq() not set). Red
        // marks a negative value when the value is shown (bvmd) or a negative category when the
        // category is shown (bvlz). White marks a zero value that is shown. The chosen colour
        // affects only the run added in the rich-text measurement path.
        if (label.bvmi() && !label.bvmq())
        {
            if ((isNegative && label.bvmd()) || (isNegativeCategory && label.bvlz()))
            {
                textColor = Color.Red;
            }
            else if (isZero && label.bvmd())
            {
                textColor = Color.White;
            }
            else
            {
                textColor = label.bepg().aebw();
            }
            // Parts are appended in a fixed order: series name, category, value, size. A separator
            // goes in before a part whenever text is already present, even if that part is empty.
            // With name "S1", category "Q1", value "10" and separator ", ", the result is "S1, Q1,
            // 10".
            if (label.bvme())
            {
                text += seriesName;
            }
            if (label.bvlz())
            {
                if (text != string.Empty)
                {
                    text += separator;
                }
                text += categoryText;
            }
            if (label.bvmd())
            {
                if (text != string.Empty)
                {
                    text += separator;
                }
                text += valueText;
            }
            if (label.bvmf())
            {
                if (text != string.Empty)
                {
                    text += separator;
                }
                text += sizeText;
            }
            // The built text is saved on the label, where the empty-text check in DrawLabel's
            // custom branch and other readers can find it.
            label.bvls(text);
            // When label.bvne() or label.bvnf() is set, the plain text is measured by TextLayout
            // with the label's alignments. Otherwise bvmo() is cleared, so runs from an earlier
            // pass do not pile up, and then refilled with one run that a CharacterClass layout
            // measures.
            if (label.bvne() || label.bvnf())
            {
                textSize = TextLayout.MeasureText(label.bepg().aebq().Mode(), text, 255, label.bepg().aebt(), layoutSize, label.bvnc(), label.bvnd(), label.bvng(), chart.IsEnabled());
            }
            else
            {
                label.bvmo().Clear();
                label.bvmo().AddTheme(text, label.bepg().aebt(), textColor, label.bepg().aoff(), TextFormatKind.Plain, 0);

                PenStyle format = new PenStyle();
                format.xkp(TextLayout.ToStringAlignment(horizontalAlignment));
                format.xkq(TextLayout.ToStringAlignment(verticalAlignment));
                var bounds = new CharacterClass(new RectangleF(0, 0, layoutSize.Width, layoutSize.Height),
                        format, label.bvmo(), label.bepg().aebt(), DrawingUtils.ContainsRightToLeft(text), true)
                {
                    bhph = label.bvnj(),
                    bhpl = chart.zui().WarningCallback
                }.bhpn(label.bepg().aebq().Mode(), chart.IsEnabled());

                // Adding 0.5 before truncating rounds the positive layout size to the nearest
                // pixel, so 12.6 becomes 13 and 12.4 becomes 12.
                textSize = new Size((int)(bounds.Width + 0.5),
                            (int)(bounds.Height + 0.5));
            }
        }
        else if (label.bvmq())
        {
            StringBuilder builder = new StringBuilder();
            for (int index = 0; index < label.bvmo().Count; index++)
            {
                ITextStyle run = label.bvmo()[index];
                if (run.Title().IndexOf(StringTable.xjd(-301373656)) >= 0)
                {
                    run.Title(run.Title().Replace(StringTable.xjd(-301373656), seriesName));
                }
                else if (run.Title().IndexOf(StringTable.xjd(-301373668)) >= 0)
                {
                    run.Title(run.Title().Replace(StringTable.xjd(-301373668), categoryText));
                }
                else if (run.Title().IndexOf(StringTable.xjd(-301373690)) >= 0)
                {
                    run.Title(run.Title().Replace(StringTable.xjd(-301373690), valueText));
                }
                else if (run.Title().IndexOf(StringTable.xjd(-301128728)) >= 0)
                {
                    run.Title(run.Title().Replace(StringTable.xjd(-301128728), categoryText));
                }
                else if (run.Title().IndexOf(StringTable.xjd(-301128743)) >= 0)
                {
                    run.Title(run.Title().Replace(StringTable.xjd(-301128743), valueText));
                }
                builder.Append(run.Title());
            }
            // The rich runs, now with placeholders filled in, are laid out in the computed box.
            // The direction flag is taken from the whole joined text rather than from each run.
            PenStyle format = new PenStyle();
            format.xkp(TextLayout.ToStringAlignment(horizontalAlignment));
            format.xkq(TextLayout.ToStringAlignment(verticalAlignment));
            var rect = new CharacterClass(new RectangleF(0, 0, layoutSize.Width, layoutSize.Height),
                                format, label.bvmo(), label.bepg().aebt(), DrawingUtils.ContainsRightToLeft(builder.ToString()), true)
            {
                bhph = label.bvnj(),
                bhpl = chart.zui().WarningCallback
            }.bhpn(label.bepg().aebq().Mode(), chart.IsEnabled());

            textSize = new Size((int)(rect.Width + 0.5),
                            (int)(rect.Height + 0.5));

            // The joined text of all runs is stored on the label, just as the built text is in the
            // branch above.
            label.bvls(builder.ToString());
        }
        else
        {
            // Custom text comes from label.bvlx(). When that text is empty, a fixed token string
            // is measured instead, so the label still gets a height.
            text = label.bvlx();
            if (string.IsNullOrEmpty(text))
            {

                if (label.bvmi() && !label.bvmq())
                {
                    return System.Drawing.SizeF.Empty;
                }

                textSize = TextLayout.MeasureText(context, StringTable.xjd(-301352415),
                            0, font, layoutSize, horizontalAlignment, verticalAlignment, chart.IsEnabled());
            }
            else
            {
                // Placeholder substitution follows the same first-match-only order as the rich
                // branch. The last token is replaced by the text of the first cell in
                // bvmy().ccha(), but only when the owner of bvmy() is a ChartPoint and that list
                // is not empty.
                if (text.IndexOf(StringTable.xjd(-301373656)) >= 0)
                {
                    text = text.Replace(StringTable.xjd(-301373656), seriesName);
                }
                else if (text.IndexOf(StringTable.xjd(-301373668)) >= 0)
                {
                    text = text.Replace(StringTable.xjd(-301373668), categoryText);
                }
                else if (text.IndexOf(StringTable.xjd(-301373690)) >= 0)
                {
                    text = text.Replace(StringTable.xjd(-301373690), valueText);
                }
                else if (text.IndexOf(StringTable.xjd(-301128728)) >= 0)
                {
                    text = text.Replace(StringTable.xjd(-301128728), categoryText);
                }
                else if (text.IndexOf(StringTable.xjd(-301128743)) >= 0)
                {
                    text = text.Replace(StringTable.xjd(-301128743), valueText);
                }
                else if (text.IndexOf(StringTable.xjd(-301128897)) >= 0)
                {
                    var dataLabels = label.bvmy();
                    if (dataLabels.ccgp() is Aspose.Cells.Charts.ChartPoint && dataLabels.ccha() != null && dataLabels.ccha().Count > 0)
                    {
                        var cellText = dataLabels.ccha()[0].afjh().amgk();
                        text = text.Replace(StringTable.xjd(-301128897), cellText);
                    }

                }

                if (label.bvne() || label.bvnf())
                {
                    textSize = TextLayout.MeasureText(label.bepg().aebq().Mode(), text, 255, label.bepg().aebt(), layoutSize, label.bvnc(), label.bvnd(), label.bvng(), chart.IsEnabled());
                }
                else
                {
                    textSize = TextLayout.MeasureText(context, text, 0, font, layoutSize, horizontalAlignment, verticalAlignment, chart.IsEnabled());
                }
            }
        }

        // The width is the text width, plus the key width and two paddings when a key is shown,
        // plus the left and right margins from bvnk() and bvnl(); the height gets two paddings.
        // For example, text 40×12, a 7-pixel key, margins 3 and 3, and padding 2 give 40+7+4+6 =
        // 57 by 16.
        SizeF labelSize;

        if (label.bvma())
        {
            labelSize = new SizeF(textSize.Width + legendKeySize.Width, textSize.Height);
            labelSize.Width += 2 * LabelPadding;
        }
        else
        {
            labelSize = new SizeF(textSize.Width, textSize.Height);
        }
        labelSize.Width += label.bvnk() + label.bvnl();

        labelSize.Height += 2 * LabelPadding;

        // The unrotated size is stored rounded; DrawLabel reads it to centre its text box inside
        // the bounds it is given.
        label.bvld = new System.Drawing.Size((int)(labelSize.Width + 0.5), (int)(labelSize.Height + 0.5));

        // The returned size is the axis-aligned box around the rotated label: w|cos| + h|sin| by
        // w|sin| + h|cos|. A 57×16 label at 90 degrees gives 16×57. At 45 degrees, both sides are
        // 73 × 0.7071 = 51.6, which rounds to 52.
        double radians = label.bvnb() * Math.PI / 180;
        int rotatedWidth = (int)(labelSize.Width * Math.Abs(Math.Cos(radians)) +
            labelSize.Height * Math.Abs(Math.Sin(radians)) + 0.5);
        int rotatedHeight = (int)(labelSize.Width * Math.Abs(Math.Sin(radians)) +
            labelSize.Height * Math.Abs(Math.Cos(radians)) + 0.5);

        // The three text parts are copied onto the bvmy() object, when there is one, so other code
        // can read the resolved strings.
        if (label.bvmy() != null)
        {
            label.bvmy().ccga = seriesName;
            label.bvmy().ccgb = categoryText;
            label.bvmy().ccgc = valueText;
        }
        return new SizeF(rotatedWidth, rotatedHeight);

    }

    /// <summary>
    /// Measures with no size override, leaf categories and a caller-chosen bin.
    /// </summary>
    static internal SizeF MeasureLabel(RenderContext context, ChartAxisScale axis, FormatConditionList seriesList, int seriesIndex, int pointIndex, int level, int binIndex)
    {
        return MeasureLabel(context, axis, seriesList, seriesIndex, pointIndex, level, SizeF.Empty, false, binIndex);
    }

    /// <summary>
    /// Measures with a caller-given size limit, leaf categories and bin 0.
    /// </summary>
    static internal SizeF MeasureLabel(RenderContext context, ChartAxisScale axis, FormatConditionList seriesList, int seriesIndex, int pointIndex, int level, SizeF maxSize)
    {
        return MeasureLabel(context, axis, seriesList, seriesIndex, pointIndex, level, maxSize, false, 0);
    }

    /// <summary>
    /// Converts the integer rectangle with RectangleHelper.vcb and draws with leaf categories.
    /// </summary>
    static internal void DrawLabel(RenderContext context, ChartAxisScale axis, FormatConditionList seriesList, int seriesIndex, int pointIndex, System.Drawing.Rectangle rect)
    {
        RectangleF bounds = RectangleHelper.vcb(rect);
        DrawLabel(context, axis, seriesList, seriesIndex, pointIndex, bounds, false);
    }

    /// <summary>
    /// Converts the integer rectangle with RectangleHelper.vcb and keeps the caller's category
    /// level.
    /// </summary>
    static internal void DrawLabel(RenderContext context, ChartAxisScale axis, FormatConditionList seriesList, int seriesIndex, int pointIndex, System.Drawing.Rectangle rect, bool useRootCategory)
    {
        RectangleF bounds = RectangleHelper.vcb(rect);
        DrawLabel(context, axis, seriesList, seriesIndex, pointIndex, bounds, useRootCategory);
    }

    /// <summary>
    /// Draws in float bounds using leaf categories.
    /// </summary>
    static internal void DrawLabel(RenderContext context, ChartAxisScale axis, FormatConditionList seriesList, int seriesIndex, int pointIndex, RectangleF bounds)
    {
        DrawLabel(context, axis, seriesList, seriesIndex, pointIndex, bounds, false);
    }

    /// <summary>
    /// Draws one point's label inside bounds. It skips labels for which bvls() is false, hidden
    /// points, and labels whose shape type is Line. The text box takes its size from label.bvld,
    /// which MeasureLabel sets. Every graphics change made here is undone by the final
    /// RestoreState.
    /// </summary>
    static internal void DrawLabel(RenderContext context, ChartAxisScale axis, FormatConditionList seriesList, int seriesIndex, int pointIndex, RectangleF bounds, bool useRootCategory)
    {
        var series = seriesList.GetConditionAt(seriesIndex);
        ChartTitle chart = series.GetHost();
        ChartElement3 point = series.GetSeriesCollection().opb(pointIndex);
        DataLabel3 label = point.GetLabel2();
        if (!label.bvls())
        {
            return;
        }

        if (IsLabelHidden(point))
        {
            return;
        }

        if (label.bvms() == Aspose.Cells.Drawing.DataLabelShapeType.Line)
        {
            return;
        }

        // The bounds are first clamped by the chart. The clamped area is then stored on the label
        // as a truncated integer rectangle, and the background step below checks that rectangle's
        // size.
        chart.ClampBounds(ref bounds);

        RectangleF labelArea = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
        label.bepg().aoec = new System.Drawing.Rectangle((int)labelArea.X, (int)labelArea.Y, (int)labelArea.Width, (int)labelArea.Height);
        GraphicsState graphicsState = context.Save();
        // Antialiased text hinting is switched on only when NeedsLeaderLine is true and a
        // different hint is active. The saved state puts the previous hint back when the label is
        // done.
        if (NeedsLeaderLine(series, point, label, labelArea) && context.TextHint() != TextRenderingHint.AntiAlias)
        {
            context.ApplyTextHinting(TextRenderingHint.AntiAlias, false);
        }

        // The text box is centred on the bounds' centre using the measured size. When label.bepf
        // is set, its left edge is placed at the centre instead.
        float centerX = labelArea.X + labelArea.Width / 2f;
        float centerY = labelArea.Y + labelArea.Height / 2f;
        Size labelSize = label.bvld;
        RectangleF textBounds = new RectangleF(centerX - labelSize.Width / 2f, centerY - labelSize.Height / 2f, labelSize.Width, labelSize.Height);
        if (label.bepf)
        {
            textBounds.X = centerX;
        }
        bool rotated = false;
        // For a rotated label, the origin moves to the centre and the drawing turns by the
        // negative of the label angle. The rectangles built later are then shifted by the
        // truncated centre so that they sit around the new origin.
        if (label.bvnb() != 0)
        {
            rotated = true;
            context.TranslateTransform(centerX, centerY);
            context.RotateTransform(-label.bvnb());
        }

        // The category and value text is derived exactly as in MeasureLabel. Two differences
        // follow: for tagged points the colour flags are not recomputed, and this method has no
        // histogram or Pareto frequency substitution.
        bool hasCategories = false;
        ArrayList categories;
        ArrayList displayCategories;
        if (axis.bskj() == cnk.Primary)
        {
            hasCategories = chart.GetCanvas().isDirty;
            categories = chart.GetCanvas().GetOrderedItems();
            displayCategories = categories;
        }
        else
        {
            hasCategories = chart.GetCanvas().isLocked;
            categories = chart.GetCanvas().GetReverseItems();
            displayCategories = categories;
            if (!chart.GetSecondaryAxis().bskr() && hasCategories)
            {
                displayCategories = chart.GetCanvas().GetPendingItems();
            }
        }

        string numberFormat = label.bvmj();
        bool isLinked = label.bvml();
        bool useSourceFormat = label.bvmk();

        string seriesName = series.GetSeriesName();
        string categoryText = string.Empty;
        bool isNegativeCategory = false;
        if (IsExcludedType(series.aqgw()))
        {
            object xValue = point.GetValue();
            categoryText = FormatValue(chart.GetPrintSettings(), xValue, numberFormat, isLinked, chart.IsEnabledFlag());
            if (useSourceFormat)
            {
                categoryText = FormatValue(chart.GetPrintSettings(), xValue, point.GetLabel(), point.GetLinkedToSource(), chart.IsEnabledFlag());
                isNegativeCategory = IsNegativeValue(xValue, point.GetLabel());
            }
        }
        else if (hasCategories)
        {
            string categoryFormat = pointIndex < displayCategories.Count ? ((ChildNode2)displayCategories[pointIndex]).abdx() : string.Empty;
            bool categoryLinked = pointIndex < displayCategories.Count ? ((ChildNode2)displayCategories[pointIndex]).abdw() : false;

            if (useSourceFormat)
            {
                numberFormat = categoryFormat;
                isLinked = categoryLinked;
            }

            if (pointIndex < displayCategories.Count && pointIndex < categories.Count)
            {
                CategoryLabel category = (ChildNode2)categories[pointIndex];
                CategoryLabel displayCategory = (ChildNode2)displayCategories[pointIndex];
                if (useRootCategory)
                {
                    while (category.abdu() != null) category = category.abdu();
                    while (displayCategory.abdu() != null) displayCategory = displayCategory.abdu();
                }
                object categoryValue = category.abdv();
                object displayValue = displayCategory.abdv();

                if (categoryValue != null && Type.GetTypeCode(categoryValue.GetType()) == TypeCode.Double)
                {
                    if (chart.GetChartKind() == ChartType2.Waterfall)
                    {
                        numberFormat = category.abdx();
                    }
                    categoryText = FormatValue(chart.GetPrintSettings(), displayValue, numberFormat, isLinked, chart.IsEnabledFlag());
                }
                else if (AxisTickCalculator.TryConvertToInt(categoryValue, chart.IsEnabledFlag(), out int categoryNumber) == false && categoryNumber < 0)
                {
                    categoryText = string.Empty;
                }
                else
                {
                    categoryText = FormatValue(chart.GetPrintSettings(), displayValue, numberFormat, isLinked, chart.IsEnabledFlag());
                }

                if (useSourceFormat)
                {
                    isNegativeCategory = IsNegativeValue(categoryValue, numberFormat);
                }
            }
            else
            {
                categoryText = string.Empty;
            }
        }
        else
        {
            categoryText = (pointIndex < axis.bshk.Count ? FormatValue(chart.GetPrintSettings(), axis.bshk[pointIndex], numberFormat, isLinked, chart.IsEnabledFlag()) : string.Empty);
            if (pointIndex < axis.bshk.Count && useSourceFormat)
            {
                isNegativeCategory = IsNegativeValue(axis.bshk[pointIndex], numberFormat);
            }
        }

        var valueAxis = AxisPainter.SelectAxisForType(axis);
        double value = point.GetMargin();
        value = (valueAxis.bskp()) ? valueAxis.bskc(value) : value;
        value = (valueAxis.bskp()) ? value : value * Math.Pow(10, valueAxis.GetGridFormat().bwjp());
        bool isNegative = false, isZero = false;
        string valueText;
        if (useSourceFormat)
        {
            valueText = FormatValue(chart.GetPrintSettings(), value, point.GetCaption(), point.GetShowCaption(), chart.IsEnabledFlag());
            isNegative = IsNegativeValue(value, point.GetCaption());
            isZero = IsZeroValue(value, point.GetCaption());
        }
        else
        {
            valueText = FormatValue(chart.GetPrintSettings(), value, numberFormat, isLinked, chart.IsEnabledFlag());
            isNegative = IsNegativeValue(value, numberFormat);
            isZero = IsZeroValue(value, numberFormat);
        }
        if (point.IsTagMatch())
        {
            valueText = point.GetTag().ToString();
        }

        string sizeText = FormatValue(chart.GetPrintSettings(), point.GetSkew(), numberFormat, isLinked, chart.IsEnabledFlag());
        if (useSourceFormat)
        {
            sizeText = FormatValue(chart.GetPrintSettings(), point.GetSkew(), point.GetDescription(), point.IsGrouped2(), chart.IsEnabledFlag());
        }

        string separator = label.bvmn();
        System.Drawing.Font font = label.bepg().aebt();
        Color textColor = label.bepg().aebw();
        TextAlignment horizontalAlignment = label.bvnc();
        TextAlignment verticalAlignment = label.bvnd();

        // The legend key size is read here whatever the state of bvma(); it is used only where
        // bvma() is checked below.
        SizeF legendKeySize = new SizeF(label.bvlu(), label.bvlw());

        // A background shape is drawn only when the stored label area has a positive width and
        // height. The shape leaves out the legend key strip on the left.
        if (label.bepg().aoec.Width > 0 && label.bepg().aoec.Height > 0)
        {
            var shapeBounds = new RectangleF(textBounds.X, textBounds.Y, textBounds.Width, textBounds.Height);

            if (label.bvma())
            {
                shapeBounds.X += (int)(legendKeySize.Width + 2 * LabelPadding);
                shapeBounds.Width -= (int)(legendKeySize.Width + 2 * LabelPadding);
            }
            if (rotated)
            {
                shapeBounds.X -= (int)centerX;
                shapeBounds.Y -= (int)centerY;
            }
            // Rect shapes are filled and outlined through the label's aebr() and aebs() objects.
            // Other shapes go through RenderLabel. RoundRect first shrinks the box by 8 pixels in
            // width and 4 in height, keeping it centred.
            if (label.bvms() == Aspose.Cells.Drawing.DataLabelShapeType.Rect)
            {
                label.bepg().aebr().bxdv(shapeBounds);
                label.bepg().aebs().aohy(shapeBounds);
            }
            else
            {

                if (label.bvms() == Aspose.Cells.Drawing.DataLabelShapeType.RoundRect)
                {
                    float cornerWidth = 8;
                    float cornerHeight = 4;
                    shapeBounds.Width -= cornerWidth;
                    shapeBounds.X += cornerWidth / 2;
                    shapeBounds.Height -= cornerHeight;
                    shapeBounds.Y += cornerHeight / 2;

                }

                RenderLabel(context, label, shapeBounds);
            }
        }

        if (rotated)
        {
            textBounds.X -= (int)centerX;
            textBounds.Y -= (int)centerY;
        }

        // A large left margin is narrowed to 6 pixels in this case. For example, margins 19 and 4
        // give 19/4 = 4.75 ≥ 4.7, and with a height of at least 29 the rule applies. The narrowed
        // value changes only the text width; the text's X position still uses the original bvnk().
        float leftMargin = label.bvnk();
        if (leftMargin >= 19 && label.bvnl() >= 4 && leftMargin / label.bvnl() >= 4.7 && labelSize.Height >= 29)
            leftMargin = 6;

        int textX = (int)(textBounds.X + label.bvnk());
        int textY = (int)textBounds.Y + LabelPadding;
        int textWidth = (int)(textBounds.Width - leftMargin - label.bvnl());
        int textHeight = (int)textBounds.Height - 2 * LabelPadding;
        // The legend key is drawn at the top-left corner, inset by the padding, through
        // LegendLayout.awnw. The text area then moves right and narrows by the key width plus two
        // paddings, which matches the extra width MeasureLabel added.
        if (label.bvma())
        {

            var keyBounds = new RectangleF(textBounds.X + LabelPadding, textBounds.Y + LabelPadding, legendKeySize.Width, legendKeySize.Height);

            LegendLayout.awnw(context, keyBounds, series, pointIndex);
            textX += (int)(legendKeySize.Width + 2 * LabelPadding);
            textWidth -= (int)(legendKeySize.Width + 2 * LabelPadding);
        }
        var textArea = new System.Drawing.Rectangle(textX, textY, textWidth, textHeight);

        string text = string.Empty;

        // Unlike MeasureLabel, the stored text is reset here only when bvmy() is null; its ccfe
        // flag is not checked.
        if (label.bvmy() == null)
        {
            label.bvls((string)null);
        }

        // The flag-built branch fills the plain string and the run list at the same time. Each run
        // after the first carries its separator at its front, so the runs join to exactly the
        // plain text. The runs are cleared again once the CharacterClass has drawn them.
        if (label.bvmi() && !label.bvmq())
        {
            label.bvmo().Clear();
            if ((isNegative && label.bvmd()) || (isNegativeCategory && label.bvlz()))
            {
                textColor = System.Drawing.Color.Red;

            }
            else if (isZero && label.bvmd())
            {
                textColor = System.Drawing.Color.White;
            }
            else
            {
                textColor = label.bepg().aebw();
            }

            if (label.bvme())
            {
                text += seriesName;

                label.bvmo().AddTheme(seriesName, label.bepg().aebt(), textColor, label.bepg().aoff(), TextFormatKind.Plain, 0);
            }
            if (label.bvlz())
            {
                if (text != string.Empty)
                {
                    text = text + separator + categoryText;
                    label.bvmo().AddTheme(separator + categoryText, label.bepg().aebt(), textColor, label.bepg().aoff(), TextFormatKind.Plain, 0);
                }
                else
                {
                    text += categoryText;
                    label.bvmo().AddTheme(categoryText, label.bepg().aebt(), textColor, label.bepg().aoff(), TextFormatKind.Plain, 0);
                }
            }
            if (label.bvmd())
            {
                if (text != string.Empty)
                {
                    text = text + separator + valueText;
                    label.bvmo().AddTheme(separator + valueText, label.bepg().aebt(), textColor, label.bepg().aoff(), TextFormatKind.Plain, 0);
                }
                else
                {
                    text += valueText;
                    label.bvmo().AddTheme(valueText, label.bepg().aebt(), textColor, label.bepg().aoff(), TextFormatKind.Plain, 0);
                }
            }
            if (label.bvmf())
            {
                if (text != string.Empty)
                {
                    text = text + separator + sizeText;
                    label.bvmo().AddTheme(separator + sizeText, label.bepg().aebt(), textColor, label.bepg().aoff(), TextFormatKind.Plain, 0);
                }
                else
                {
                    text += sizeText;
                    label.bvmo().AddTheme(sizeText, label.bepg().aebt(), textColor, label.bepg().aoff(), TextFormatKind.Plain, 0);
                }
            }

            label.bvls(text);
            bool rightToLeft = DrawingUtils.ContainsRightToLeft(text);

            // In the bvne()/bvnf() path, the text is drawn with the font's base colour from
            // aebw(), so the red and white choices above take effect only in the run path.
            if (label.bvne() || label.bvnf())
            {
                TextLayout.DrawText(context, textArea, text, 255, label.bepg().aebt(), label.bepg().aebw(), label.bvnc(), label.bvnd(), label.bvng(), label.bvnh());
            }
            else
            {
                PenStyle format = new PenStyle();
                format.xkp(TextLayout.ToStringAlignment(label.bvnc()));
                format.xkq(TextLayout.ToStringAlignment(label.bvnd()));
                new CharacterClass(textArea, format, label.bvmo(), label.bepg().aebt(), rightToLeft, true)
                {
                    bhph = label.bvnj(),
                    bhpl = chart.zui().WarningCallback
                }.bhpo(context, chart.IsEnabled());
                label.bvmo().Clear();
            }

        }
        else if (label.bvmq())
        {
            // Rich-text labels are drawn from their stored runs, with direction and wrapping taken
            // from bvmp() and bvmr().
            PenStyle format = new PenStyle();
            format.xkp(TextLayout.ToStringAlignment(horizontalAlignment));
            format.xkq(TextLayout.ToStringAlignment(verticalAlignment));
            CharacterClass richLayout = new CharacterClass(textArea, format, label.bvmo(), label.bepg().aebt(), label.bvmp(), label.bvmr(), true, false);

            richLayout.bhph = label.bvnj();

            // When text options exist and the label's format, in lower case, contains either of
            // two tokens, a colour is resolved from the value and that format and passed to the
            // layout.
            if (label.bvnj() != null && !string.IsNullOrEmpty(label.bvmj()))
            {
                if (label.bvmj().ToLower().IndexOf(StringTable.xjd(-301351487)) >= 0 ||
                    label.bvmj().ToLower().IndexOf(StringTable.xjd(-301393983)) >= 0)
                {
                    Color formatColor = ResolveLabelColor(value, label.bvmj(), label.bvnj().Color, valueAxis);
                    richLayout.bhpn(formatColor);
                }
            }
            richLayout.bhpl = chart.zui().WarningCallback;

            // On a Treemap series where the value is not shown and leaf categories are used, every
            // run's title is overwritten with the category text before drawing.
            if (!useRootCategory && series.aqff(ChartType2.Treemap) && !label.bvmd())
            {
                foreach (TextElement2 item in richLayout.bhpc)
                {
                    item.Title(categoryText);
                }
            }

            // When the layout's bhpo() check is true, shape formatting is built from the text
            // options and the workbook and attached before drawing.
            if (richLayout.bhpo())
            {
                richLayout.bhpi = ShapeFormatMapper.CreateFromTextOptionsWorksheet(richLayout.bhph, chart.GetTargetChart().Worksheet.Workbook, chart);
            }

            richLayout.bhpo(context, chart.IsEnabled());

        }
        else
        {
            // Custom text is drawn only when it is not empty. Substitution follows the measuring
            // code's first-match order, with one more token here that is replaced by the size
            // text.
            text = label.bvlx();
            if (!string.IsNullOrEmpty(text))
            {
                if (text.IndexOf(StringTable.xjd(-301373656)) >= 0)
                {
                    text = text.Replace(StringTable.xjd(-301373656), seriesName);
                }
                else if (text.IndexOf(StringTable.xjd(-301373668)) >= 0)
                {
                    text = text.Replace(StringTable.xjd(-301373668), categoryText);
                }
                else if (text.IndexOf(StringTable.xjd(-301373690)) >= 0)
                {
                    text = text.Replace(StringTable.xjd(-301373690), valueText);
                }
                else if (text.IndexOf(StringTable.xjd(-301128728)) >= 0)
                {
                    text = text.Replace(StringTable.xjd(-301128728), categoryText);
                }
                else if (text.IndexOf(StringTable.xjd(-301128743)) >= 0)
                {
                    text = text.Replace(StringTable.xjd(-301128743), valueText);
                }
                else if (text.IndexOf(StringTable.xjd(-301128897)) >= 0)
                {
                    var dataLabels = label.bvmy();
                    if (dataLabels.ccgp() is Aspose.Cells.Charts.ChartPoint && dataLabels.ccha() != null && dataLabels.ccha().Count > 0)
                    {
                        var cellText = dataLabels.ccha()[0].afjh().amgk();
                        text = text.Replace(StringTable.xjd(-301128897), cellText);
                    }
                }
                else if (text.IndexOf(StringTable.xjd(-300965827)) >= 0)
                {
                    text = text.Replace(StringTable.xjd(-300965827), sizeText);
                }
                // This branch turns the text red for either negative flag, without checking
                // whether the value or the category is actually part of the text.
                if (isNegativeCategory || isNegative)
                {
                    textColor = System.Drawing.Color.Red;
                }
                if (label.bvne() || label.bvnf())
                {
                    TextLayout.DrawText(context, textArea, text, 255, label.bepg().aebt(), label.bepg().aebw(), label.bvnc(), label.bvnd(), label.bvng(), label.bvnh());
                }
                else
                {

                    // Plain custom text uses typographic string formatting aligned like the label.
                    // At exactly ±90 degrees, the area grows by one pixel in height before
                    // drawing.
                    System.Drawing.StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
                    stringFormat.Alignment = TextLayout.ToStringAlignment(horizontalAlignment);
                    stringFormat.LineAlignment = TextLayout.ToStringAlignment(verticalAlignment);
                    System.Drawing.Brush brush = new SolidBrush(textColor);
                    if (Math.Abs(label.bvnb()) == 90)
                    {
                        textArea.Height += 1;
                    }

                    bool rightToLeft = DrawingUtils.ContainsRightToLeft(text);
                    // The text is split into runs using bvnh() and the label's font options. When
                    // runs exist, they are drawn through a CharacterClass inside their own saved
                    // graphics state.
                    ArrayList runs = DrawingUtils.SplitTextRuns(text, label.bvnh(), (Aspose.Cells.Font)label.bvnj(), false);
                    // Text split into runs is drawn as runs and needs its own save and restore,
                    // because it may rotate around the text box's center when the label is not already rotated.
                    if (runs.Count > 0)
                    {
                        GraphicsState runState = context.Save();
                        var runArea = new RectangleF(textArea.X, textArea.Y, textArea.Width, textArea.Height);

                        if (label.bvnb() != 0 && !rotated)
                        {
                            centerX = runArea.X + runArea.Width / 2f;
                            centerY = runArea.Y + runArea.Height / 2f;
                            runArea = new RectangleF(-runArea.Height / 2f, -runArea.Width / 2f, runArea.Height, runArea.Width);

                            context.TranslateTransform(centerX, centerY);
                            context.RotateTransform(-label.bvnb());
                        }
                        TextRenderer runRenderer = new TextRenderer();
                        DrawingUtils.DrawTextRuns(runs, runRenderer, font, textColor, new SolidPen());
                        PenStyle runFormat = new PenStyle();
                        runFormat.xkp(TextLayout.ToStringAlignment(horizontalAlignment));
                        runFormat.xkq(TextLayout.ToStringAlignment(verticalAlignment));
                        new CharacterClass(runArea, runFormat, runRenderer, font, rightToLeft, true)
                        {
                            bhph = label.bvnj(),
                            bhpl = chart.zui().WarningCallback
                        }.bhpo(context, chart.IsEnabled());

                        context.RestoreState(runState);
                    }
                    else
                    {
                        // With text options and no runs, one run carries the strike setting:
                        // single strike sets the pen's Enabled flag and double strike sets
                        // Bordered. If one token appears in the text and another does not, the
                        // first is replaced by the second and the text is marked as struck.
                        Aspose.Cells.Drawing.Texts.TextOptions textopt = label.bvnj();
                        if (textopt != null)
                        {
                            bool strikeApplyed = false;

                            var param = new PenStyle();
                            param.xkp(stringFormat.Alignment);
                            param.xkq(stringFormat.LineAlignment);

                            TextRenderer textProvider = new TextRenderer();

                            if (text.IndexOf(StringTable.xjd(-301432539)) >= 0 && text.IndexOf(StringTable.xjd(-301352363)) < 0)
                            {
                                text = text.Replace(StringTable.xjd(-301432539), StringTable.xjd(-301352363));

                                strikeApplyed = true;
                            }

                            SolidPen pen = new SolidPen();
                            SolidPen.bemh(label.bepg().aoff(), pen);
                            if (textopt.StrikeType == Aspose.Cells.TextStrikeType.Single)
                            {
                                pen.Enabled(true);
                                strikeApplyed = true;
                            }
                            else if (textopt.StrikeType == Aspose.Cells.TextStrikeType.Double)
                            {
                                pen.Bordered(true);
                                strikeApplyed = true;
                            }

                            textProvider.AddTheme(text, font, textColor, pen, TextFormatKind.Plain, textopt.Spacing);

                            CharacterClass textLayout = new CharacterClass(textArea, param, textProvider, font, rightToLeft, true);
                            textLayout.bhph = textopt;
                            // The layout draws the text when options must be mapped or a strike
                            // was applied. Otherwise, and whenever the label has no text options,
                            // the text is drawn with a plain DrawString.
                            if (textLayout.bhpo())
                            {
                                textLayout.bhpi = ShapeFormatMapper.CreateFromTextOptionsWorksheet(textLayout.bhph, chart.GetTargetChart().Worksheet.Workbook, chart);
                                textLayout.bhpo(context, chart.IsEnabled());
                            }
                            else if (strikeApplyed)
                            {
                                textLayout.bhpo(context, chart.IsEnabled());
                            }
                            else
                            {
                                context.DrawString(text, font, brush, textArea, stringFormat);
                            }
                        }
                        else
                        {
                            context.DrawString(text, font, brush, textArea, stringFormat);
                        }

                    }
                    // The brush and the string format are created for this branch only and are
                    // released here.
                    brush.Dispose();
                    stringFormat.Dispose();
                }
            }
        }

        // Restores the state saved before rotation and hinting, so the next label starts from the
        // caller's transform.
        context.RestoreState(graphicsState);
    }

    /// <summary>
    /// DrawLabel uses this result only to decide whether to switch on antialiased text. It is false
    /// whenever the label's aebr().acqb() is false. When ContainsRectangle reports the bounds
    /// inside the secondary plot area and both plot areas pass acqb(), the result is true unless
    /// one of two exceptions applies. When the bounds are not inside, the result follows the main
    /// plot area's acqb().
    /// </summary>
    static internal bool NeedsLeaderLine(ChartSeriesNode series, ChartElement3 point, DataLabel3 label, RectangleF bounds)
    {
        if (!label.bepg().aebr().acqb())
        {
            return false;
        }
        ChartTitle chart = label.bepg().aebq();

        var plotBounds = chart.GetSecondaryPlotArea().aoec;
        var inside = DrawingUtils.ContainsRectangle(bounds, plotBounds);

        if (inside && chart.GetPlotArea().aebr().acqb() && chart.GetSecondaryPlotArea().aebr().acqb())
        {
            // First exception: a filled chart type whose point line format fails acqb(), with a
            // non-zero value and a centre or inside label position.
            if (IsFilledChartType(series.GetChartType()) && !point.GetLineFormat().acqb() && point.GetMargin() != 0 && IsLeaderPosition(label.bvmm()))
            {
                return false;
            }

            // Second exception: special-type charts whose note text fails acqb().
            if (chart.IsSpecialType() && !chart.GetNoteText().abmo().acqb())
            {
                return false;
            }

            return true;
        }
        else if (!inside && chart.GetPlotArea().aebr().acqb())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Column, bar, area, bubble, pyramid, cylinder and cone types, including their stacked and 3D
    /// variants; every other type returns false.
    /// </summary>
    static bool IsFilledChartType(ChartType2 type)
    {
        if (type == ChartType2.Column)
            return true;
        if (type == ChartType2.ColumnStacked)
            return true;
        if (type == ChartType2.Column100PercentStacked)
            return true;
        if (type == ChartType2.Column3DClustered)
            return true;
        if (type == ChartType2.Column3D)
            return true;
        if (type == ChartType2.Column3DStacked)
            return true;
        if (type == ChartType2.Column3D100PercentStacked)
            return true;
        if (type == ChartType2.Bar)
            return true;
        if (type == ChartType2.Bar100PercentStacked)
            return true;
        if (type == ChartType2.Bar3D100PercentStacked)
            return true;
        if (type == ChartType2.Bar3DClustered)
            return true;
        if (type == ChartType2.Bar3DStacked)
            return true;
        if (type == ChartType2.BarStacked)
            return true;
        if (type == ChartType2.Area)
            return true;
        if (type == ChartType2.AreaStacked)
            return true;
        if (type == ChartType2.Area100PercentStacked)
            return true;
        if (type == ChartType2.Area3D)
            return true;
        if (type == ChartType2.Area3DStacked)
            return true;
        if (type == ChartType2.Area3D100PercentStacked)
            return true;
        if (type == ChartType2.Bubble)
            return true;
        if (type == ChartType2.Bubble3D)
            return true;
        if (type == ChartType2.Pyramid)
            return true;
        if (type == ChartType2.Pyramid100PercentStacked)
            return true;
        if (type == ChartType2.PyramidBar)
            return true;
        if (type == ChartType2.PyramidBar100PercentStacked)
            return true;
        if (type == ChartType2.PyramidBarStacked)
            return true;
        if (type == ChartType2.PyramidColumn3D)
            return true;
        if (type == ChartType2.PyramidStacked)
            return true;
        if (type == ChartType2.Cylinder)
            return true;
        if (type == ChartType2.Cylinder100PercentStacked)
            return true;
        if (type == ChartType2.CylinderStacked)
            return true;
        if (type == ChartType2.CylindricalBar)
            return true;
        if (type == ChartType2.CylindricalBar100PercentStacked)
            return true;
        if (type == ChartType2.CylindricalBarStacked)
            return true;
        if (type == ChartType2.CylindricalColumn3D)
            return true;
        if (type == ChartType2.Cone)
            return true;
        if (type == ChartType2.Cone100PercentStacked)
            return true;
        if (type == ChartType2.ConeStacked)
            return true;
        if (type == ChartType2.ConicalBar)
            return true;
        if (type == ChartType2.ConicalBar100PercentStacked)
            return true;
        if (type == ChartType2.ConicalBarStacked)
            return true;
        if (type == ChartType2.ConicalColumn3D)
            return true;
        return false;
    }

    /// <summary>
    /// Only the Center, InsideEnd and InsideBase positions count; every other position returns
    /// false.
    /// </summary>
    static bool IsLeaderPosition(LabelPosition2 position)
    {
        if (position == LabelPosition2.Center)
            return true;
        if (position == LabelPosition2.InsideEnd)
            return true;
        if (position == LabelPosition2.InsideBase)
            return true;

        return false;
    }

    /// <summary>
    /// Hides labels in two cases. On stacked or 100% stacked column and bar types, tagged points
    /// are hidden, and so are points that are linked and locked. On stacked line and area types and
    /// on 3D columns (both tested against the base type aqgw()), only tagged points are hidden.
    /// </summary>
    static bool IsLabelHidden(ChartElement3 point)
    {
        ChartType2 type = point.GetSource().opb().GetChartType();
        ChartType2 baseType = point.GetSource().opb().aqgw();

        if (type == ChartType2.ColumnStacked || type == ChartType2.Column100PercentStacked || type == ChartType2.BarStacked || type == ChartType2.Bar100PercentStacked)
        {
            if (point.IsTagMatch() || (point.GetFillMode() == CellValueCode.Linked && point.GetLocked()))
            {
                return true;
            }
        }
        if (baseType == ChartType2.LineStacked || baseType == ChartType2.Line100PercentStacked || baseType == ChartType2.AreaStacked || baseType == ChartType2.Area100PercentStacked || baseType == ChartType2.Column3D100PercentStacked || baseType == ChartType2.Column3D)
        {
            if (point.IsTagMatch())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Default and None map to the same token. A kind not listed leaves the result as an empty
    /// string.
    /// </summary>
    static internal string GetFieldToken(ContentKind kind)
    {
        string token = string.Empty;
        switch (kind)
        {
            case ContentKind.Default:
            case ContentKind.None: token += StringTable.xjd(-301355181);
                break;
            case ContentKind.All:
                token += StringTable.xjd(-301373166);
                break;
            case ContentKind.SeriesName:
                token += StringTable.xjd(-301374024);
                break;
            case ContentKind.CategoryName:
                token += StringTable.xjd(-301374025);
                break;
            case ContentKind.Value:
                token += StringTable.xjd(-301352415);
                break;
        }
        return token;
    }

    /// <summary>
    /// Unlike the kind overload, Default depends on the label's flags: when category and bvmb() are
    /// on and the series name and value are off, it returns the All token; otherwise it returns the
    /// None token.
    /// </summary>
    static internal string GetFieldToken(DataLabel3 label)
    {
        ContentKind kind = label.bvmh();

        string token = string.Empty;
        switch (kind)
        {
            case ContentKind.Default:
                {
                    if (label.bvlz() && label.bvmb() && !label.bvme() && !label.bvmd())
                    {
                        token = StringTable.xjd(-301373166);
                    }
                    else
                    {
                        token = StringTable.xjd(-301355181);
                    }
                    break;
                }
            case ContentKind.None: token = StringTable.xjd(-301355181);
                break;
            case ContentKind.All:
                token = StringTable.xjd(-301373166);
                break;
            case ContentKind.SeriesName:
                token = StringTable.xjd(-301374024);
                break;
            case ContentKind.CategoryName:
                token = StringTable.xjd(-301374025);
                break;
            case ContentKind.Value:
                token = StringTable.xjd(-301352415);
                break;
        }
        return token;

    }

    /// <summary>
    /// A null value gives an empty string, and a null format gives the value's ToString() with no
    /// number formatting. An empty format, or one that StringHelper.bfha matches to a token, is
    /// passed on as null so the settings apply their default format. A conversion that reports
    /// failure through brtm() yields an empty string.
    /// </summary>
    static internal string FormatValue(ChartFormat settings, object value, string format, bool isLinked, bool flag)
    {
        if (value == null)
        {
            return string.Empty;
        }
        if (format == null)
        {
            return value.ToString();
        }
        if (format == string.Empty || StringHelper.bfha(format, StringTable.xjd(-301253402)))
        {
            format = null;
        }

        ConvertedValue converted = settings.xoo(format, value, false);
        if (!converted.brtm())
        {
            return string.Empty;
        }
        return converted.brti(0, true);
    }

    /// <summary>
    /// Returns the default colour for black-and-white print setups, null format strings and
    /// non-numeric values. For Double and Int32 values, a negative value turns red when the
    /// lower-cased format has a token after its first character. A colour from the format's own
    /// conversion then wins over that red, and an empty result falls back to the default.
    /// </summary>
    static internal System.Drawing.Color ResolveLabelColor(object value, string format, System.Drawing.Color defaultColor, ChartAxisScale axis)
    {

        var color = defaultColor;

        if (axis.GetBaseObject().IsEnabled() &&
            axis.GetBaseObject().GetTargetChart().Worksheet.cjaf().BlackAndWhite)
        {
            return defaultColor;
        }

        if (value != null)
        {
            if (string.IsNullOrEmpty(format))
            {
                return defaultColor;
            }
            var typeCode = Type.GetTypeCode(value.GetType());
            if (typeCode == TypeCode.Double || typeCode == TypeCode.Int32)
            {
                if (format.ToLower().IndexOf(StringTable.xjd(-301174279)) > 0)
                {
                    color = Convert.ToDouble(value) < 0 ? System.Drawing.Color.Red : defaultColor;
                }
            }
            if (typeCode == TypeCode.Double || typeCode == TypeCode.Int32)
            {
                var converted = axis.GetBaseObject().GetPrintSettings().xoo(format, false).ndt(new FormatContext(), value);
                if (converted.brtj())
                {
                    color = converted.brtk();
                }
            }
        }
        if (color.IsEmpty)
        {
            return defaultColor;
        }
        return color;
    }

    /// <summary>
    /// True only for Double or Int32 values below zero whose lower-cased format holds a token at an
    /// index above 0. A format that starts with the token, or a float or decimal value, returns
    /// false.
    /// </summary>
    static internal bool IsNegativeValue(object value, string format)
    {
        if (value == null)
        {
            return false;
        }
        if (string.IsNullOrEmpty(format))
        {
            return false;
        }
        var typeCode = System.Type.GetTypeCode(value.GetType());
        if (typeCode == System.TypeCode.Double || typeCode == System.TypeCode.Int32)
        {
            if (format.ToLower().IndexOf(StringTable.xjd(-301174279)) > 0 && Convert.ToDouble(value) < 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True only for Double or Int32 values equal to zero whose format contains a token anywhere.
    /// Unlike the negative check, this search is case-sensitive.
    /// </summary>
    static internal bool IsZeroValue(object value, string format)
    {
        if (value == null)
        {
            return false;
        }
        if (string.IsNullOrEmpty(format))
        {
            return false;
        }
        var typeCode = System.Type.GetTypeCode(value.GetType());
        if (typeCode == System.TypeCode.Double || typeCode == System.TypeCode.Int32)
        {
            if (format.IndexOf(StringTable.xjd(-300965067)) >= 0 && Convert.ToDouble(value) == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only Scatter and Bubble qualify; Bubble3D and the connected scatter types return false.
    /// </summary>
    static internal bool IsExcludedType(ChartType2 type)
    {
        if (type == ChartType2.Scatter || type == ChartType2.Bubble)
            return true;
        return false;
    }

    /// <summary>
    /// Maps a chart type to a default label position. Stacked, area and doughnut types map to
    /// Center. Clustered bar, column and shaped types, and pie types, map to OutsideEnd. Line,
    /// bubble and scatter types map to Right. Any other type falls back to Center.
    /// </summary>
    static internal LabelPosition2 GetPositionGroup(ChartType2 type)
    {
        switch (type)
        {
            case ChartType2.Area:
            case ChartType2.AreaStacked:
            case ChartType2.Area100PercentStacked:
            case ChartType2.Area3D:
            case ChartType2.Area3DStacked:
            case ChartType2.Area3D100PercentStacked:
            case ChartType2.BarStacked:
            case ChartType2.Bar100PercentStacked:
            case ChartType2.Bar3DStacked:
            case ChartType2.Bar3D100PercentStacked:
            case ChartType2.ColumnStacked:
            case ChartType2.Column100PercentStacked:
            case ChartType2.Column3D100PercentStacked:
            case ChartType2.Column3D:
            case ChartType2.ConeStacked:
            case ChartType2.Cone100PercentStacked:
            case ChartType2.ConicalBarStacked:
            case ChartType2.ConicalBar100PercentStacked:
            case ChartType2.CylinderStacked:
            case ChartType2.Cylinder100PercentStacked:
            case ChartType2.CylindricalBarStacked:
            case ChartType2.CylindricalBar100PercentStacked:
            case ChartType2.Doughnut:
            case ChartType2.DoughnutExploded:
            case ChartType2.PyramidStacked:
            case ChartType2.Pyramid100PercentStacked:
            case ChartType2.PyramidBarStacked:
            case ChartType2.PyramidBar100PercentStacked:
                return LabelPosition2.Center;
            case ChartType2.Bar:
            case ChartType2.Bar3DClustered:
            case ChartType2.Column:
            case ChartType2.Column3DClustered:
            case ChartType2.Column3DStacked:
            case ChartType2.Cone:
            case ChartType2.ConicalBar:
            case ChartType2.ConicalColumn3D:
            case ChartType2.Cylinder:
            case ChartType2.CylindricalBar:
            case ChartType2.CylindricalColumn3D:
            case ChartType2.Pyramid:
            case ChartType2.PyramidBar:
            case ChartType2.PyramidColumn3D:
                return LabelPosition2.OutsideEnd;
            case ChartType2.Bubble:
            case ChartType2.Bubble3D:
            case ChartType2.Line:
            case ChartType2.LineStacked:
            case ChartType2.Line100PercentStacked:
            case ChartType2.LineWithDataMarkers:
            case ChartType2.LineStackedWithDataMarkers:
            case ChartType2.Line100PercentStackedWithDataMarkers:
            case ChartType2.Line3D:
            case ChartType2.Scatter:
            case ChartType2.ScatterConnectedByCurvesWithDataMarker:
            case ChartType2.ScatterConnectedByCurvesWithoutDataMarker:
            case ChartType2.ScatterConnectedByLinesWithDataMarker:
            case ChartType2.ScatterConnectedByLinesWithoutDataMarker:
                return LabelPosition2.Right;
            case ChartType2.Pie:
            case ChartType2.Pie3D:
            case ChartType2.PiePie:
            case ChartType2.PieExploded:
            case ChartType2.Pie3DExploded:
            case ChartType2.PieBar:
                return LabelPosition2.OutsideEnd;
            default:
                return LabelPosition2.Center;

        }
    }

    /// <summary>
    /// Converts integer bounds to float and draws through the float overload.
    /// </summary>
    static public void DrawRotatedText(ChartTitle chart, DataLabel3 label, Rectangle bounds, string text, int angle, System.Drawing.Font font, Color color, TextAlignment horizontalAlignment, TextAlignment verticalAlignment)
    {
        RectangleF boundsF = new RectangleF((float)bounds.X, (float)bounds.Y, (float)bounds.Width, (float)bounds.Height);
        DrawRotatedText(chart, label, boundsF, text, angle, font, color, horizontalAlignment, verticalAlignment);
    }
    /// <summary>
    /// Draws on the chart's own graphics and restores its state at the end. Text with special
    /// script goes through the label's runs, which are cleared before and after. Otherwise ±90
    /// degrees rotates about the centre, swaps width and height, and adds half a pixel of height; 0
    /// draws directly; any other angle measures the text unwrapped within the bounds' diagonal and
    /// centres it on the rotated origin. A 30×40 box gives a 50-pixel diagonal.
    /// </summary>
    static public void DrawRotatedText(ChartTitle chart, DataLabel3 label, RectangleF bounds, string text, int angle, System.Drawing.Font font, Color color, TextAlignment horizontalAlignment, TextAlignment verticalAlignment)
    {
        var graphics = chart.Mode();

        var graphicsState = graphics.Save();

        if (label.bepg().aebq().GetPlotArea().aebr().acqb() && label.bepg().aebr().acqb() && graphics.TextHint() != System.Drawing.Text.TextRenderingHint.AntiAlias)
        {
            graphics.ApplyTextHinting(TextRenderingHint.AntiAlias, false);
        }
        StringFormat format = new StringFormat(StringFormat.GenericTypographic);
        format.Alignment = TextLayout.ToStringAlignment(horizontalAlignment);
        format.LineAlignment = TextLayout.ToStringAlignment(verticalAlignment);

        var istextmultiple = DrawingUtils.ContainsRightToLeft(text);
        if (DrawingUtils.ContainsSpecialScript(text))
        {
            label.bvmo().Clear();
            label.bvmo().AddTheme(text, label.bepg().aebt(), label.bepg().aebw(), label.bepg().aoff(), TextFormatKind.Plain, 0);

            PenStyle penStyle = new PenStyle();
            penStyle.xkp(TextLayout.ToStringAlignment(label.bvnc()));
            penStyle.xkq(TextLayout.ToStringAlignment(label.bvnd()));
            new CharacterClass(bounds, penStyle, label.bvmo(), label.bepg().aebt(), istextmultiple, true)
            {
                bhph = label.bvnj()
            }.bhpo(graphics, chart.IsEnabled());
            label.bvmo().Clear();
        }
        else
        {
            SolidBrush brush = new SolidBrush(color);
            int absAngle = Math.Abs(angle);
            switch (absAngle)
            {
                case 90:
                    graphics.TranslateTransform(bounds.Left + bounds.Width / 2f, bounds.Top + bounds.Height / 2f);
                    graphics.RotateTransform(-angle);
                    bounds = new RectangleF(-bounds.Height / 2, -bounds.Width / 2, bounds.Height, bounds.Width);
                    bounds.Height += 0.5f;
                    graphics.DrawString(text, font, brush, bounds, format);
                    break;
                case 0:
                    graphics.DrawString(text, font, brush, bounds, format);
                    break;
                default:
                    double diagonal = Math.Sqrt(Math.Pow(bounds.Width, 2) + Math.Pow(bounds.Height, 2));
                    format.FormatFlags = StringFormatFlags.NoWrap;
                    var textSize = graphics.MeasureString3(text, font, (int)diagonal, format);

                    graphics.TranslateTransform(bounds.Left + bounds.Width / 2f, bounds.Top + bounds.Height / 2f);
                    graphics.RotateTransform(-angle);
                    var rect = new RectangleF(-textSize.Width / 2f, -textSize.Height / 2, textSize.Width, textSize.Height);
                    graphics.DrawString(text, font, brush, rect, format);
                    break;
            }
            brush.Dispose();
        }
        format.Dispose();

        graphics.RestoreState(graphicsState);
    }

    /// <summary>
    /// Works on a copy of baseFormat, or a new format, so the caller's format is never changed. The
    /// centre uses integer division, so a 31-pixel width gives an offset of 15. The default angle
    /// branch replaces all format flags with NoWrap, dropping MeasureTrailingSpaces and any flags
    /// taken from baseFormat.
    /// </summary>
    static public void DrawRotatedText(RenderContext context, Rectangle bounds, string text, int angle, System.Drawing.Font font, Color color, TextAlignment horizontalAlignment, TextAlignment verticalAlignment, StringFormat baseFormat)
    {
        StringFormat format;
        if (baseFormat == null)
        {
            format = new StringFormat();
        }
        else
        {
            format = new StringFormat(baseFormat);
        }
        format.Alignment = TextLayout.ToStringAlignment(horizontalAlignment);
        format.LineAlignment = TextLayout.ToStringAlignment(verticalAlignment);
        format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
        SolidBrush brush = new SolidBrush(color);

        System.Drawing.Drawing2D.GraphicsState state = null;

        int absAngle = Math.Abs(angle);
        switch (absAngle)
        {
            case 90:
                state = context.Save();
                context.TranslateTransform(bounds.Left + bounds.Width / 2, bounds.Top + bounds.Height / 2);
                context.RotateTransform(-angle);
                bounds = new Rectangle(-bounds.Height / 2, -bounds.Width / 2, bounds.Height, bounds.Width);
                context.DrawString(text, font, brush, bounds, format);
                context.RestoreState(state);
                break;
            case 0:
                context.DrawString(text, font, brush, bounds, format);
                break;
            default:
                state = context.Save();
                double diagonal = Math.Sqrt(Math.Pow(bounds.Width, 2) + Math.Pow(bounds.Height, 2));
                format.FormatFlags = StringFormatFlags.NoWrap;
                var textSize = context.MeasureString3(text, font, (int)diagonal, format);

                context.TranslateTransform(bounds.Left + bounds.Width / 2, bounds.Top + bounds.Height / 2);
                context.RotateTransform(-angle);
                var rect = new RectangleF(-textSize.Width / 2, -textSize.Height / 2, textSize.Width, textSize.Height);
                context.DrawString(text, font, brush, rect, format);
                context.RestoreState(state);
                break;
        }
        brush.Dispose();
        format.Dispose();
    }

    /// <summary>
    /// Converts the integer label bounds to float and draws through the float overload.
    /// </summary>
    static internal void DrawConnector(RenderContext context, LineStyle lineStyle, System.Drawing.Rectangle labelBounds, PointF anchor, float offset, RectangleF targetBounds, int tolerance)
    {
        System.Drawing.RectangleF bounds = new System.Drawing.RectangleF(labelBounds.X, labelBounds.Y, labelBounds.Width, labelBounds.Height);
        DrawConnector(context, lineStyle, bounds, anchor, offset, targetBounds, tolerance);
    }

    /// <summary>
    /// Draws a line from the anchor to the label edge that GetConnectorSide chooses. Cases 2 and 8
    /// use a horizontal stub of length offset past the right edge, and cases 4 and 6 a stub past
    /// the left edge. In cases 4, 5 and 6, a non-empty target within 5 degrees of horizontal moves
    /// the anchor to the target's right-middle point. Side 0 draws nothing. The pen and path are
    /// disposed at the end.
    /// </summary>
    static internal void DrawConnector(RenderContext context, LineStyle lineStyle, RectangleF labelBounds, PointF anchor, float offset, RectangleF targetBounds, int tolerance)
    {
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        LinePen pen = null;
        PointF bend = PointF.Empty;
        PointF leftMiddle = new System.Drawing.PointF(labelBounds.Left, labelBounds.Top + labelBounds.Height / 2);
        PointF topMiddle = new System.Drawing.PointF(labelBounds.Left + labelBounds.Width / 2, labelBounds.Top);
        PointF rightMiddle = new System.Drawing.PointF(labelBounds.Right, labelBounds.Top + labelBounds.Height / 2);
        PointF bottomMiddle = new System.Drawing.PointF(labelBounds.Left + labelBounds.Width / 2, labelBounds.Bottom);
        double angle = 0;

        int side = GetConnectorSide(anchor, labelBounds, targetBounds, tolerance, ref angle);

        switch (side)
        {
            case 1:
                path.AddLine(anchor, rightMiddle);
                pen = lineStyle.axff(path);
                context.DrawPath(pen, path);
                break;
            case 2:
            case 8:
                bend = new PointF(rightMiddle.X + offset, rightMiddle.Y);
                path.AddLine(rightMiddle, bend);
                path.AddLine(anchor, bend);
                pen = lineStyle.axff(path);
                context.DrawPath(pen, path);
                break;
            case 3:
                path.Reset();
                path.AddLine(anchor, bottomMiddle);
                pen = lineStyle.axff(path);
                context.DrawPath(pen, path);
                break;
            case 4:
            case 6:
                {
                    path.Reset();
                    bend = new PointF(leftMiddle.X - offset, leftMiddle.Y);

                    if (!targetBounds.IsEmpty && Math.Abs(angle) < 5)
                    {
                        anchor.X = targetBounds.Right;
                        anchor.Y = targetBounds.Top + targetBounds.Height / 2;
                    }
                    path.AddLine(leftMiddle, bend);
                    path.AddLine(anchor, bend);
                    pen = lineStyle.axff(path);
                    context.DrawPath(pen, path);
                    break;
                }
            // On bubble charts, no line is drawn when the anchor lies less than 7.5 pixels below
            // and less than 22.5 pixels left of the label's left-middle point.
            case 5:
                if (lineStyle.bgxf().GetChartKind() != ChartType2.Bubble || !(anchor.Y - leftMiddle.Y < 7.5) || !(leftMiddle.X - anchor.X < 22.5))
                {
                    path.Reset();
                    if (!targetBounds.IsEmpty && Math.Abs(angle) < 5)
                    {
                        anchor.X = targetBounds.Right;
                        anchor.Y = targetBounds.Top + targetBounds.Height / 2;
                    }
                    path.AddLine(anchor, leftMiddle);
                    pen = lineStyle.axff(path);
                    context.DrawPath(pen, path);
                }
                break;
            // On line charts with a target less than 5 pixels high, no line is drawn for a label
            // very close to the anchor. In other cases, a line is drawn only when the label's top
            // lies below a non-empty target's bottom.
            case 7:
                if (lineStyle.bgxf().GetChartKind() != ChartType2.Line || !(leftMiddle.Y - anchor.Y < 15) || !(anchor.X - leftMiddle.X < 8) || !(targetBounds.Height < 5))
                {
                    if (!targetBounds.IsEmpty && topMiddle.Y > targetBounds.Bottom)
                    {
                        path.Reset();
                        path.AddLine(anchor, topMiddle);
                        pen = lineStyle.axff(path);
                        context.DrawPath(pen, path);
                    }
                }
                break;
        }

        if (pen != null)
        {
            pen.Dispose();
        }
        path.Dispose();
    }

    /// <summary>
    /// Screen Y grows downward. A label whose right edge is left of the anchor gives 2 (above), 8
    /// (below) or 1 (level). A label whose left edge is more than tolerance pixels right of the
    /// anchor gives 4, 6 or 5 in the same order. Otherwise 3 means above, 7 below and 0
    /// overlapping. The angle is set in degrees from the target's centre to the label's centre; a
    /// label directly to the right gives 0.
    /// </summary>
    static private int GetConnectorSide(PointF anchor, RectangleF labelBounds, RectangleF targetBounds, int tolerance, ref double angle)
    {
        int side = 0;

        float targetCenterX = targetBounds.X + targetBounds.Width / 2;
        float targetCenterY = targetBounds.Y + targetBounds.Height / 2;

        float labelCenterX = labelBounds.X + labelBounds.Width / 2;
        float labelCenterY = labelBounds.Y + labelBounds.Height / 2;
        if (labelBounds.Right < anchor.X)
        {
            if (labelBounds.Bottom < anchor.Y)
            {
                side = 2;
            }
            else if (labelBounds.Top > anchor.Y)
            {
                side = 8;
            }
            else
            {
                side = 1;
            }
        }
        else if (labelBounds.Left > anchor.X + tolerance)
        {
            if (labelBounds.Bottom < anchor.Y)
            {
                side = 4;
            }
            else if (labelBounds.Top > anchor.Y)
            {
                side = 6;
            }
            else
            {
                side = 5;
            }
        }
        else if (labelBounds.Bottom < anchor.Y)
        {
            side = 3;
        }
        else if (labelBounds.Top > anchor.Y)
        {
            side = 7;
        }
        else
        {
            side = 0;
        }
        angle = (Math.Atan2(labelCenterY - targetCenterY, labelCenterX - targetCenterX)) * 180 / Math.PI;
        return side;
    }

    /// <summary>
    /// Converts integer bounds and draws the label's background shape.
    /// </summary>
    static internal void RenderLabel(RenderContext context, DataLabel3 label, System.Drawing.Rectangle rect)
    {
        System.Drawing.RectangleF bounds = DrawingUtils.ToRectangleF(rect);
        RenderLabel(context, label, bounds);
    }

    /// <summary>
    /// Delegates the shape to DataLabelShapeRenderer. A new renderer is created for each call, so
    /// no drawing state is kept between labels.
    /// </summary>
    static internal void RenderLabel(RenderContext context, DataLabel3 label, System.Drawing.RectangleF bounds)
    {
        DataLabelShapeRenderer renderer = new DataLabelShapeRenderer(context, label, bounds);
        renderer.DrawShape();
    }

    /// <summary>
    /// Does nothing unless the label's bvmy() exists and its owner is not a ChartPoint. If the
    /// series point already exists, or force is set, that point's DataLabels is attached and the
    /// method returns. Otherwise a new ChartPoint is attached, its DataLabels first takes the
    /// series-level settings when there are any, then copies bvmy() as a ChartTextFrame, and
    /// finally replaces the point on the label.
    /// </summary>
    static internal void AttachDataLabels(ChartTitle chart, int seriesIndex, int pointIndex, bool force)
    {
        var label = chart.GetCanvas().GetConditionAt(seriesIndex).GetSeriesCollection().opb(pointIndex).GetLabel2();
        if (label.bvmy() != null && !(label.bvmy().ccgp() is ChartPoint))
        {
            DataLabels dataLabels = null;

            if (chart.GetTargetChart().NSeries[seriesIndex].Points.ccdr(pointIndex) || force)
            {
                var existingPoint = chart.GetTargetChart().NSeries[seriesIndex].Points.ccdq(pointIndex);
                dataLabels = existingPoint.DataLabels;
                label.bvly(dataLabels);
                return;
            }

            var nSeries = chart.GetTargetChart().NSeries[seriesIndex];
            var chartPoint = new ChartPoint(nSeries, pointIndex);
            label.bvly(chartPoint);

            dataLabels = chartPoint.DataLabels;
            if (nSeries.ccnd() != null)
            {
                Aspose.Cells.CopyOptions options = new Aspose.Cells.CopyOptions(CopyMode.Default);
                dataLabels.ccgd(nSeries.ccnd(), options);
                dataLabels.ccfr = false;
            }

            dataLabels.cceh((ChartTextFrame)label.bvmy(), new Aspose.Cells.CopyOptions(CopyMode.Default));

            label.bvly(dataLabels);
        }

    }

    /// <summary>
    /// Keeps non-null, non-empty strings in their original order: {"a", "", null, "b"} gives {"a",
    /// "b"}. An empty input gives an empty array, and a null array throws when the foreach loop
    /// starts.
    /// </summary>
    static internal string[] RemoveEmptyStrings(string[] values)
    {
        int i;
        var nonEmpty = new List<string>();
        foreach (string item in values)
        {
            if (!string.IsNullOrEmpty(item))
                nonEmpty.Add(item);
        }

        var result = new string[nonEmpty.Count];
        for (i = 0; i < nonEmpty.Count; i++)
        {
            result[i] = nonEmpty[i];
        }
        return result;
    }
}
