/*
 * Measures and draws chart data labels, and supplies the formatting helpers they use.
 * MeasureCellSize and DrawCell take the same path: they resolve the series, its context and the
 * point's builder from sheetIndex and index, take a body value from one of three sources, scale
 * the margin amount, format each piece through FormatValue and join the enabled pieces with the
 * label's separator. MeasureCellSize stops after measuring that text. DrawCell also clamps the
 * area, records an outer rectangle on the label, draws an optional key, stores the text on the
 * label and hands off to DrawRotatedText. Both methods repeat the composition rules, so measured
 * and drawn text agree only while the two stay in step.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Diagnostics;

using Aspose.Cells;
using Aspose.Cells.Rendering;
using Aspose.Cells.Charts;

using Aspose.Cells.Drawing;

/// <summary>
/// Every member is static, and the only shared state is s_Plus.
/// </summary>
internal struct CellRenderer
{
    /// <summary>
    /// Padding in units added around the label's outer rectangle in DrawCell. It is a mutable
    /// static, so changing it affects every later call.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int s_Plus = 3;

    /// <summary>
    /// Returns the size of the composed label text, wrapped to width and to half the context
    /// height, plus the key width when GetShowSeriesName is set. A label without content, or one
    /// whose composed text is empty, gives 0 by 0. Here the amount is formatted with the selected
    /// axis container's print settings, and the source-format skew uses the builder owner's
    /// settings.
    /// </summary>
    internal static SizeF MeasureCellSize(RenderContext g, SheetComponentSet exportOptions, SeriesCollection2 seriesCollection, int sheetIndex, int index, int width)
    {
        ChartSeries sheetInfo = seriesCollection.bzoj(sheetIndex);
        ChartContext2 ws = sheetInfo.azaz();
        ChartBuilder builder = sheetInfo.azbe().bynd(index);

        ChartLabel cell = builder.GetLabelSet();
        // An empty label returns before any list lookup or formatting is done.
        if (!cell.HasContent())
            return new SizeF(0, 0);
        bool useCategories = false;
        System.Collections.ArrayList values = null;
        System.Collections.ArrayList categories = null;

        // A chart export uses bqag with bqao. Every other context uses bqah with bqap. In both
        // cases values and categories start out as the same list.
        if (exportOptions.bskj() == ExportContext.Chart)
        {
            useCategories = ws.bldj().bqag;
            values = ws.bldj().bqao();
            categories = values;
        }
        else
        {
            useCategories = ws.bldj().bqah;
            values = ws.bldj().bqap();
            categories = values;
            // categories switches to bqar() only in the non-chart path, and only when categories
            // are used and blde().bskr() is false. From then on values and categories can differ
            // in length.
            if (!ws.blde().bskr() && useCategories)
                categories = ws.bldj().bqar();
        }

        string numberFormat = cell.GetNumberFormat();
        bool forDataType = cell.GetShowSymbol();
        bool useSourceFormat = cell.GetUseDefaultText();
        string text = sheetInfo.aqfd();

        string body = string.Empty;

        // The body comes from exactly one source: the builder's own value when the series type
        // passes IsLogicalType, the category item at index when categories are used, and otherwise
        // exportOptions.bshk[index]. An index past the end of the chosen list gives an empty body
        // instead of an exception.
        if (IsLogicalType(sheetInfo.aqgw()))
        {
            object value = builder.GetValue();
            body = FormatValue(ws.GetPrintSettings(), value, numberFormat, forDataType, ws.IsEnabledFlag());
            // With useSourceFormat set, the body is formatted again with the builder's own label
            // format and flag, and that result replaces the one above.
            if (useSourceFormat)
                body = FormatValue(ws.GetPrintSettings(), value, builder.GetLabel(), builder.GetLinkedToSource(), ws.IsEnabledFlag());
        }
        else if (useCategories)
        {
            // When index is out of range the item format is empty and the flag is false. These
            // values replace the label's own format only when useSourceFormat is set.
            string itemFormat = index < categories.Count ? ((CategoryItem)categories[index]).abdx() : string.Empty;
            bool itemFlag = index < categories.Count ? ((CategoryItem)categories[index]).abdw() : false;
            if (useSourceFormat)
            {
                numberFormat = itemFormat;
                forDataType = itemFlag;
            }
            // index must be valid in both lists, because the raw value is read from values while
            // the printed value comes from categories.
            if (index < categories.Count && index < values.Count)
            {
                object rawValue = ((CategoryItem)values[index]).abdv();
                object itemValue = ((CategoryItem)categories[index]).abdv();

                int position;
                // The body is blanked only when TryConvertToIndex fails and also leaves position
                // negative. A failed conversion that leaves position non-negative still formats
                // the category item.
                if (!ChartAxisLayout.TryConvertToIndex(rawValue, ws.IsEnabledFlag(), out position) && position < 0)
                    body = string.Empty;
                else
                    body = FormatValue(ws.GetPrintSettings(), itemValue, numberFormat, forDataType, ws.IsEnabledFlag());
            }
            else
                body = string.Empty;
        }
        else
            body = index >= exportOptions.bshk.Count ? string.Empty : FormatValue(exportOptions.GetContainer().GetPrintSettings(), exportOptions.bshk[index], numberFormat, forDataType, ws.IsEnabledFlag());

        SheetComponentSet ansOptions = AxisRenderer.SelectAxis(exportOptions);

        double amount = builder.GetMargin();
        // The two ternaries exclude each other. With bskp() true the margin goes through
        // DrawingUtils.PowerOfTen; otherwise it is multiplied by 10 to the power bwjp(). For
        // example, margin 1.5 with bskp() false and bwjp() 2 gives 150.
        amount = ansOptions.bskp() ? DrawingUtils.PowerOfTen(amount) : amount;
        amount = ansOptions.bskp() ? amount : amount * Math.Pow(10, ansOptions.GetPivots().bwjp());

        string amountText = FormatValue(ansOptions.GetContainer().GetPrintSettings(), amount, numberFormat, forDataType, ws.IsEnabledFlag());
        if (useSourceFormat)
            amountText = FormatValue(ansOptions.GetContainer().GetPrintSettings(), amount, builder.GetCaption(), builder.GetShowCaption(), ws.IsEnabledFlag());

        // When IsTagMatch holds, the tag text replaces the formatted amount outright, whatever
        // format was applied.
        if (builder.IsTagMatch())
            amountText = builder.GetTag().ToString();
        string skewText = FormatValue(ws.GetPrintSettings(), builder.GetSkew(), numberFormat, forDataType, ws.IsEnabledFlag());
        if (useSourceFormat)
            skewText = FormatValue(builder.GetOwner().GetPrintSettings(), builder.GetSkew(), builder.GetDescription(), builder.IsGrouped2(), ws.IsEnabledFlag());

        string separator = cell.GetDisplayText();
        Font font = cell.scj().aebt();
        int rotation = cell.GetIndex();
        TextAlignment horizontalAlignment = cell.GetHorizontalAlignment();
        TextAlignment verticalAlignment = cell.GetVerticalAlignment();

        SizeF keySize = new SizeF(0, 0);
        // Key space is reserved only when GetShowSeriesName is true. It is GetLineHeight wide and
        // GetFontSize high, and only its width affects the result.
        if (cell.GetShowSeriesName())
            keySize = new SizeF((float)cell.GetLineHeight(), (float)cell.GetFontSize());

        string labelText = string.Empty;
        // Without custom text, the label joins series text, body, amount and skew in that fixed
        // order, each included by its own flag. The separator goes in only after something
        // non-empty: series text "S1" and body "Q1" with separator ", " give "S1, Q1", while an
        // empty series text gives just "Q1". Custom text replaces all of this.
        if (cell.GetCustomText() == null)
        {
            if (cell.GetShowValue())
                labelText += text;
            if (cell.GetShowCategory())
            {
                if (labelText != string.Empty)
                    labelText += separator;
                labelText += body;
            }
            if (cell.GetShowLegendKey())
            {
                if (labelText != string.Empty)
                    labelText += separator;
                labelText += amountText;
            }
            if (cell.GetShowRange())
            {
                if (labelText != string.Empty)
                    labelText += separator;
                labelText += skewText;
            }

        }
        else
            labelText = cell.GetCustomText();

        // The width wraps at the caller's width, and the height is capped at half the context
        // height.
        SizeF layoutSize = new SizeF(width, ws.Height * (float)0.5);      //wrap by cell width

        Size textSize = TextMeasurer2.MeasureText(g, labelText, rotation, font, layoutSize, horizontalAlignment, verticalAlignment, ws.IsEnabled());

        // This check runs after measuring, so an empty composition still calls the measurer but
        // always reports 0 by 0.
        if (labelText == string.Empty)
            return new SizeF(0, 0);
        if (cell.GetShowSeriesName())
            return new SizeF(textSize.Width + keySize.Width, textSize.Height);
        else
            return new SizeF(textSize.Width, textSize.Height);
    }

    /// <summary>
    /// Converts the integer rectangle to floats and delegates, so both entry points share
    /// DrawCell's clamping and layout.
    /// </summary>
    internal static void DrawCellInRectangle(RenderContext g, SheetComponentSet exportOptions, SeriesCollection2 seriesCollection, int sheetIndex, int index, Rectangle rc)
    {
        RectangleF area = new RectangleF(rc.X, rc.Y, rc.Width, rc.Height);
        DrawCell(g, exportOptions, seriesCollection, sheetIndex, index, area);
    }
    /// <summary>
    /// Draws one point's label into area. It resolves and formats the pieces as MeasureCellSize
    /// does. It also tracks whether a shown value or amount is negative under its format, which
    /// turns the text red. Finally it writes the outer rectangle and the final text back to the
    /// label.
    /// </summary>
    internal static void DrawCell(RenderContext g, SheetComponentSet exportOptions, SeriesCollection2 seriesCollection, int sheetIndex, int index, RectangleF area)
    {
        ChartSeries sheetInfo = seriesCollection.bzoj(sheetIndex);
        ChartContext2 ws = sheetInfo.azaz();
        ChartBuilder builder = sheetInfo.azbe().bynd(index);
        ChartLabel cell = builder.GetLabelSet();

        // Clamping runs before the content check. It changes only this method's copy of area,
        // because RectangleF is a value type.
        ClampRectToBounds(ref area, ws);

        if (!cell.HasContent())
            return;

        bool useCategories = false;
        System.Collections.ArrayList values = null;
        System.Collections.ArrayList categories = null;

        if (exportOptions.bskj() == ExportContext.Chart)
        {
            useCategories = ws.bldj().bqag;
            values = ws.bldj().bqao();
            categories = values;
        }
        else
        {
            useCategories = ws.bldj().bqah;
            values = ws.bldj().bqap();
            categories = values;
            if (!ws.blde().bskr() && useCategories)
                categories = ws.bldj().bqar();
        }
        string numberFormat = cell.GetNumberFormat();
        bool forDataType = cell.GetShowSymbol();
        bool useSourceFormat = cell.GetUseDefaultText();
        string seriesName = sheetInfo.aqfd();

        string body = string.Empty;
        // The negative flag is set only under useSourceFormat, so a label that keeps its own
        // format never turns red from the body value.
        bool valueNegative = false;

        if (IsLogicalType(sheetInfo.aqgw()))
        {
            object value = builder.GetValue();
            body = FormatValue(ws.GetPrintSettings(), value, numberFormat, forDataType, ws.IsEnabledFlag());
            if (useSourceFormat)
            {
                body = FormatValue(ws.GetPrintSettings(), value, builder.GetLabel(), builder.GetLinkedToSource(), ws.IsEnabledFlag());
                valueNegative = IsNegativeWithFormat(value, builder.GetLabel());
            }
        }
        else if (useCategories)
        {
            string itemFormat = index < categories.Count ? ((CategoryItem)categories[index]).abdx() : string.Empty;
            bool itemFlag = index < categories.Count ? ((CategoryItem)categories[index]).abdw() : false;

            if (useSourceFormat)
            {
                numberFormat = itemFormat;
                forDataType = itemFlag;
            }

            if (index < categories.Count && index < values.Count)
            {
                object rawValue = ((CategoryItem)values[index]).abdv();
                object itemValue = ((CategoryItem)categories[index]).abdv();

                int position;
                if (!ChartAxisLayout.TryConvertToIndex(rawValue, ws.IsEnabledFlag(), out position) && position < 0)
                    body = string.Empty;
                else
                    body = FormatValue(ws.GetPrintSettings(), itemValue, numberFormat, forDataType, ws.IsEnabledFlag());
                // The sign test uses rawValue from values, not the printed category item.
                // numberFormat has already been replaced by the item's format at this point.
                if (useSourceFormat)
                    valueNegative = IsNegativeWithFormat(rawValue, numberFormat);
            }
            else
            {
                body = string.Empty;
            }

        }
        else
        {
            body = index >= exportOptions.bshk.Count ? string.Empty : FormatValue(exportOptions.GetContainer().GetPrintSettings(), exportOptions.bshk[index], numberFormat, forDataType, ws.IsEnabledFlag());
            if (index < exportOptions.bshk.Count && useSourceFormat)
                valueNegative = IsNegativeWithFormat(exportOptions.bshk[index], numberFormat);
        }

        SheetComponentSet ansOptions = AxisRenderer.SelectAxis(exportOptions);

        double amount = builder.GetMargin();
        amount = ansOptions.bskp() ? DrawingUtils.PowerOfTen(amount) : amount;
        amount = ansOptions.bskp() ? amount : amount * Math.Pow(10, ansOptions.GetPivots().bwjp());

        // Here the amount and the skew are formatted with ws's print settings.
        string amountText = FormatValue(ws.GetPrintSettings(), amount, numberFormat, forDataType, ws.IsEnabledFlag());
        bool amountNegative = false;
        if (useSourceFormat)
        {
            amountText = FormatValue(ws.GetPrintSettings(), amount, builder.GetCaption(), builder.GetShowCaption(), ws.IsEnabledFlag());
            // The amount's sign is judged against the builder's caption format, the same format
            // used to print it.
            amountNegative = IsNegativeWithFormat(amount, builder.GetCaption());
        }
        if (builder.IsTagMatch())
            amountText = builder.GetTag().ToString();
        string skewText = FormatValue(ws.GetPrintSettings(), builder.GetSkew(), numberFormat, forDataType, ws.IsEnabledFlag());
        if (useSourceFormat)
            skewText = FormatValue(ws.GetPrintSettings(), builder.GetSkew(), builder.GetDescription(), builder.IsGrouped2(), ws.IsEnabledFlag());

        string separator = cell.GetDisplayText();
        Font font = cell.scj().aebt();
        Color color = cell.scj().aebw();
        int rotation = cell.GetIndex();
        TextAlignment horizontalAlignment = cell.GetHorizontalAlignment();
        TextAlignment verticalAlignment = cell.GetVerticalAlignment();

        // The key size is computed in every case but is used only when GetShowSeriesName is true.
        SizeF keySize = new SizeF((float)cell.GetLineHeight(), (float)cell.GetFontSize());

        int x = (int)area.X;
        int y = (int)area.Y;
        int width = (int)area.Width;
        int height = (int)area.Height;
        // The outer rectangle grows by s_Plus at top and bottom in every case, and at left and
        // right only when the key is shown. Coordinates are truncated to int first. With area (10,
        // 20, 50, 15) and s_Plus 3 this gives (7, 17, 56, 21) with the key, or (10, 17, 50, 21)
        // without it.
        int left = cell.GetShowSeriesName() ? x - s_Plus : x;
        int top = y - s_Plus;
        int outerWidth = cell.GetShowSeriesName() ? width + 2 * s_Plus : width;
        int outerHeight = height + 2 * s_Plus;
        // The outer rectangle is stored on the label and passed through RectangleHelper.vcb to
        // both axdn().bnso and axdo().aohy, before anything is drawn.
        cell.scj().aoec = new Rectangle(left, top, outerWidth, outerHeight);
        cell.scj().axdn().bnso(RectangleHelper.vcb(cell.scj().aoec));
        cell.scj().axdo().aohy(RectangleHelper.vcb(cell.scj().aoec));

        // The key is drawn at the unshifted top-left corner of area. The text box then starts
        // after it and loses the same width, so a key wider than area leaves a negative text
        // width.
        if (cell.GetShowSeriesName())
        {
            RectangleF keyRect = new RectangleF(area.X, area.Y, keySize.Width, keySize.Height);
            SeriesPainter2.DrawPoint(g, keyRect, sheetInfo);
            x += (int)keySize.Width;
            width -= (int)keySize.Width;
        }

        string labelText = string.Empty;
        // The label's stored text is cleared before composition and set to the final string
        // afterwards, even when that string is empty.
        cell.SetSeparator(null);
        if (cell.GetCustomText() == null)
        {
            if (cell.GetShowValue())
                labelText += seriesName;
            if (cell.GetShowCategory())
            {
                if (labelText != string.Empty)
                    labelText += separator;
                labelText += body;
            }
            if (cell.GetShowLegendKey())
            {
                if (labelText != string.Empty)
                    labelText += separator;
                labelText += amountText;
            }
            if (cell.GetShowRange())
            {
                if (labelText != string.Empty)
                    labelText += separator;
                labelText += skewText;
            }

        }
        else
            labelText = cell.GetCustomText();

        cell.SetSeparator(labelText);

        Rectangle bounds = new Rectangle(x, y, width, height);

        // Either negative flag replaces the label's font color with red.
        if (valueNegative || amountNegative)
            color = Color.Red;

        DrawRotatedText(g, cell, bounds, labelText, rotation, font, color, horizontalAlignment, verticalAlignment);
    }

    /// <summary>
    /// True only for a Double or Int32 value equal to zero whose format contains the fixed token at
    /// any position. A null value, an empty format or another numeric type such as Single or
    /// Decimal returns false.
    /// </summary>
    internal static bool IsZeroWithMatchingFormat(object value, string format)
    {
        if (value == null) return false;
        if (string.IsNullOrEmpty(format))
            return false;
        TypeCode code = Type.GetTypeCode(value.GetType());
        if (code == TypeCode.Double || code == TypeCode.Int32)
        {
            if (format.IndexOf(StringTable.xjd(-300965067)) >= 0 && Convert.ToDouble(value) == 0)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Returns false at once when the label's own axdn().acqb() is false. Otherwise inside is
    /// DrawingUtils.ContainsRectangle of area against the plot area's rectangle. When inside holds
    /// and the context's bldf and bldk flags are both set, the label is omitted unless the case
    /// below applies. When inside is false and only bldf is set, the label is omitted. Every other
    /// combination keeps the label.
    /// </summary>
    internal static bool ShouldOmitDataLabel(ChartSeries series, ChartBuilder builder, ChartLabel label, RectangleF area)
    {
        if (!label.scj().axdn().acqb())
            return false;

        ChartContext2 context = label.scj().axdm();
        Rectangle plotArea = context.bldk().aoec;
        bool inside = DrawingUtils.ContainsRectangle(area, plotArea);
        if (inside && context.bldf().axdn().acqb() && context.bldk().axdn().acqb())
        {
            // The exception needs all four conditions: a series type accepted by IsDateTimeType,
            // the builder's format flag false, a non-zero margin and a label position accepted by
            // IsNumberPosition.
            if (IsDateTimeType(series.aqfp()) && !builder.GetFormat().acqb() && builder.GetMargin() != 0 && IsNumberPosition(label.GetPosition()))
                return false;
            return true;
        }
        else if (!inside && context.bldf().axdn().acqb())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Accepts only the General, Currency and Accounting positions.
    /// </summary>
    private static bool IsNumberPosition(LabelPosition2 position)
    {
        if (position == LabelPosition2.General) return true;
        if (position == LabelPosition2.Currency) return true;
        if (position == LabelPosition2.Accounting) return true;
        return false;
    }

    /// <summary>
    /// 是否是日期，时间类型
    /// </summary>
    private static bool IsDateTimeType(ChartType2 type)
    {
        // Besides many DateTime members, the set includes General, Short, HHmm, HHmmss, both
        // MinuteSecond values and both Cjk values. It leaves out some DateTime members, such as
        // DateTime60.
        if (type == ChartType2.DateTime1) return true;
        if (type == ChartType2.DateTime2) return true;
        if (type == ChartType2.DateTime3) return true;
        if (type == ChartType2.DateTime4) return true;
        if (type == ChartType2.DateTime7) return true;
        if (type == ChartType2.DateTime5) return true;
        if (type == ChartType2.DateTime6) return true;
        if (type == ChartType2.DateTime14) return true;
        if (type == ChartType2.DateTime16) return true;
        if (type == ChartType2.DateTime19) return true;
        if (type == ChartType2.DateTime17) return true;
        if (type == ChartType2.DateTime18) return true;
        if (type == ChartType2.DateTime15) return true;
        if (type == ChartType2.General) return true;
        if (type == ChartType2.Short) return true;
        if (type == ChartType2.HHmm) return true;
        if (type == ChartType2.HHmmss) return true;
        if (type == ChartType2.MinuteSecond1) return true;
        if (type == ChartType2.MinuteSecond2) return true;
        if (type == ChartType2.Cjk1) return true;
        if (type == ChartType2.Cjk2) return true;
        if (type == ChartType2.DateTime50) return true;
        if (type == ChartType2.DateTime52) return true;
        if (type == ChartType2.DateTime53) return true;
        if (type == ChartType2.DateTime55) return true;
        if (type == ChartType2.DateTime54) return true;
        if (type == ChartType2.DateTime56) return true;
        if (type == ChartType2.DateTime51) return true;
        if (type == ChartType2.DateTime28) return true;
        if (type == ChartType2.DateTime30) return true;
        if (type == ChartType2.DateTime29) return true;
        if (type == ChartType2.DateTime31) return true;
        if (type == ChartType2.DateTime33) return true;
        if (type == ChartType2.DateTime32) return true;
        if (type == ChartType2.DateTime34) return true;
        if (type == ChartType2.DateTime21) return true;
        if (type == ChartType2.DateTime23) return true;
        if (type == ChartType2.DateTime22) return true;
        if (type == ChartType2.DateTime24) return true;
        if (type == ChartType2.DateTime26) return true;
        if (type == ChartType2.DateTime25) return true;
        if (type == ChartType2.DateTime27) return true;
        return false;
    }

    /// <summary>
    /// True in two cases. The chart type is DateTime2, 3, 15 or 16 and the builder either matches
    /// its tag or has fill mode AVGTime while locked. Or the value type is DateTime38, 39, 6 or 7,
    /// Short or HHmm and the tag matches.
    /// </summary>
    private static bool IsTimeBuilder(ChartBuilder builder)
    {
        ChartType2 chartType = builder.GetChart().bynd().aqfp();
        ChartType2 valueType = builder.GetChart().bynd().aqgw();
        if (chartType == ChartType2.DateTime2 || chartType == ChartType2.DateTime3 || chartType == ChartType2.DateTime15 || chartType == ChartType2.DateTime16)
        {
            if (builder.IsTagMatch() || (builder.GetFillMode() == CellValueCode.AVGTime && builder.GetLocked()))
                return true;
        }
        if (valueType == ChartType2.DateTime38 || valueType == ChartType2.DateTime39 || valueType == ChartType2.Short || valueType == ChartType2.HHmm || valueType == ChartType2.DateTime6 || valueType == ChartType2.DateTime7)
        {
            if (builder.IsTagMatch())
                return true;
        }
        return false;
    }

    /// <summary>
    /// Keeps rect at least 5 units inside every edge of the context by moving it, never by resizing
    /// it. Left and top are fixed first, and then right and bottom may move it back: with context
    /// width 100, X 90 and Width 20, Right is 110, which exceeds 95, so X becomes 75. A rect wider
    /// than the context width minus 10 ends with X below 5, because the right rule runs last.
    /// </summary>
    public static void ClampRectToBounds(ref RectangleF rect, ChartContext2 context)
    {
        if (rect.X < 5)
            rect.X = 5;
        if (rect.Y < 5)
            rect.Y = 5;
        if (rect.Right > context.Width - 5)
            rect.X = context.Width - 5 - rect.Width;
        if (rect.Bottom > context.Height - 5)
            rect.Y = context.Height - 5 - rect.Height;
    }
    /// <summary>
    /// 类型转化
    /// </summary>
    internal static string GetFormatTypeName(ContentKind kind)
    {
        // General and Left share one result. Any kind outside the switch gives an empty string.
        string result = string.Empty;
        switch (kind)
        {
            case ContentKind.General:
            case ContentKind.Left:
                result = StringTable.xjd(-301355181);
                break;
            case ContentKind.Right:
                result = StringTable.xjd(-301374024);
                break;
            case ContentKind.Center:
                result = StringTable.xjd(-301374025);
                break;
            case ContentKind.CenterAcrossSelection:
                result = StringTable.xjd(-301373166);
                break;
            case ContentKind.Mode:
                result = StringTable.xjd(-301352415);
                break;
        }
        return result;
    }
    /// <summary>
    /// 类型转化
    /// </summary>
    internal static string GetDisplayFormatName(ChartLabel label)
    {
        ContentKind kind = label.GetContentKind();
        string result = string.Empty;
        switch (kind)
        {
            case ContentKind.General:
                // This differs from GetFormatTypeName only for General: showing category and
                // percentage without value or legend key gives the same string as
                // CenterAcrossSelection.
                if (label.GetShowCategory() && label.GetShowPercentage() && !label.GetShowValue() && !label.GetShowLegendKey())
                {
                    result = StringTable.xjd(-301373166);
                }
                else
                {
                    result = StringTable.xjd(-301355181);
                }
                break;
            case ContentKind.Left:
                result = StringTable.xjd(-301355181);
                break;
            case ContentKind.Right:
                result = StringTable.xjd(-301374024);
                break;
            case ContentKind.Center:
                result = StringTable.xjd(-301374025);
                break;
            case ContentKind.CenterAcrossSelection:
                result = StringTable.xjd(-301373166);
                break;
            case ContentKind.Mode:
                result = StringTable.xjd(-301352415);
                break;
        }
        return result;
    }

    /// <summary>
    /// 单元格格式转换
    /// </summary>
    internal static string FormatValue(
        ChartFormat param,
        object o,
        string sourceFormat,
        bool forDataType,
        bool useSourceFormat)
    {
        string text = string.Empty;

        // A null value gives an empty string, and a null format falls back to the value's
        // ToString.
        if (o == null) return text;
        if (sourceFormat == null)
        {
            text = o.ToString();
            return text;
        }
        string formatStr = sourceFormat;

        // An empty format, or one that StringHelper.bfha matches against the fixed token, is
        // passed to param.xoo as null.
        if (formatStr == string.Empty || StringHelper.bfha(formatStr, StringTable.xjd(-301253402)))
            formatStr = null;

        ConvertedValue converted = param.xoo(formatStr, o, false);
        // If brtm() reports that the conversion failed, the result is empty rather than the raw
        // value's text.
        if (!converted.brtm())
            return string.Empty;
        return converted.brti(0, true);
    }

    /// <summary>
    /// Returns red only for a negative Double or Int32 whose lower-cased format contains the fixed
    /// token after position 0. A match at the first character does not count, and every other case
    /// returns color unchanged.
    /// </summary>
    internal static System.Drawing.Color GetColorForValue(object value, string format, System.Drawing.Color color)
    {
        if (value != null)
        {
            if (string.IsNullOrEmpty(format))
                return color;
            TypeCode code = System.Type.GetTypeCode(value.GetType());
            if (code == TypeCode.Double || code == TypeCode.Int32)
            {
                if (format.ToLower().IndexOf(StringTable.xjd(-301174279)) > 0)
                {
                    if (System.Convert.ToDouble(value) >= 0)
                        return color;
                    else
                        return System.Drawing.Color.Red;
                }
            }
        }
        return color;
    }

    /// <summary>
    /// Performs the same test as GetColorForValue but returns a flag. Zero counts as non-negative,
    /// so a value of 0 gives false.
    /// </summary>
    internal static bool IsNegativeWithFormat(object value, string format)
    {
        if (value == null)
            return false;
        if (string.IsNullOrEmpty(format))
            return false;
        TypeCode code = System.Type.GetTypeCode(value.GetType());
        if (code == TypeCode.Double || code == TypeCode.Int32)
        {
            if (format.ToLower().IndexOf(StringTable.xjd(-301174279)) > 0)
            {
                if ((Convert.ToDouble(value) < 0))
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Reports whether text contains any fixed token. The tokens include the CJK characters for
    /// year, month, day, hour, minute and second.
    /// </summary>
    private static bool ContainsDateToken(string text)
    {
        string[] tokens = new string[] {
            StringTable.xjd(-301416211),
            StringTable.xjd(-300965093),
            StringTable.xjd(-300965102),
            StringTable.xjd(-300965105),
            StringTable.xjd(-300965114),
            StringTable.xjd(-301246823),
            StringTable.xjd(-300964995),
            StringTable.xjd(-300965004),
            StringTable.xjd(-300965021),
            StringTable.xjd(-300965030),
            StringTable.xjd(-300965039),
            StringTable.xjd(-300965048),
            StringTable.xjd(-300965049),
            StringTable.xjd(-300965698),
            StringTable.xjd(-300965707),
            StringTable.xjd(-300965716),
            StringTable.xjd(-300965736),
            StringTable.xjd(-300965740),
            StringTable.xjd(-300965758),
            StringTable.xjd(-300965640),
            StringTable.xjd(-300965644),
            StringTable.xjd(-300965664),
            StringTable.xjd(-300965666),
            StringTable.xjd(-300965676),
            StringTable.xjd(-300965695),
            '年'.ToString(),
            '月'.ToString(),
            '日'.ToString(),
            '时'.ToString(),
            '分'.ToString(),
            '秒'.ToString(),
            StringTable.xjd(-301456735) };
        for (int i = 0; i < tokens.Length; i++)
        {
            // Each token is checked against text as given and against its upper-cased form, so an
            // upper-case token also matches lower-case text.
            if (text.IndexOf(tokens[i]) != -1 || text.ToUpper().IndexOf(tokens[i]) != -1)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 小数转换时间
    /// </summary>
    private static DateTime ToDateTime(double time)
    {
        // Turns a day count into a date counted from the base date. A negative count gives the
        // base date itself, and a count beyond the upper limit gives the largest date built here.
        DateTime baseDate = new DateTime(1899, 12, 31);
        if (time < 0)
            return baseDate;

        if (time > 2958465.9999999)
        {
            return new DateTime(9999, 12, 31, 23, 59, 59);
        }
        // Counts below 60 get one extra day, so 59 lands 60 days after the base, the same as 60,
        // while 61 lands exactly 61 days after.
        if (time < 60)
            time = time + 1;

        return baseDate + TimeSpan.FromDays(time);
    }

    internal static bool IsLogicalType(ChartType2 formatType)
    {
        // True only for DateTime60 and Cjk1. Both size and draw paths use this test to take the
        // body from the builder's own value instead of the category or export lists.
        if (formatType == ChartType2.DateTime60 || formatType == ChartType2.Cjk1)
            return true;
        return false;
    }

    internal static LabelPosition2 GetCellCategory(ChartType2 type)
    {
        // Sorts chart types into General, Decimal or Time. The DateTime44 to DateTime49 group also
        // maps to Decimal, and unlisted types fall back to General.
        switch (type)
        {
            case ChartType2.General:
            case ChartType2.Short:
            case ChartType2.HHmm:
            case ChartType2.HHmmss:
            case ChartType2.MinuteSecond1:
            case ChartType2.MinuteSecond2:
            case ChartType2.DateTime15:
            case ChartType2.DateTime16:
            case ChartType2.DateTime18:
            case ChartType2.DateTime19:
            case ChartType2.DateTime2:
            case ChartType2.DateTime3:
            case ChartType2.DateTime6:
            case ChartType2.DateTime7:
            case ChartType2.DateTime22:
            case ChartType2.DateTime23:
            case ChartType2.DateTime25:
            case ChartType2.DateTime26:
            case ChartType2.DateTime29:
            case ChartType2.DateTime30:
            case ChartType2.DateTime32:
            case ChartType2.DateTime33:
            case ChartType2.DateTime35:
            case ChartType2.DateTime36:
            case ChartType2.DateTime51:
            case ChartType2.DateTime52:
            case ChartType2.DateTime54:
            case ChartType2.DateTime55:
                return LabelPosition2.General;
            case ChartType2.DateTime14:
            case ChartType2.DateTime17:
            case ChartType2.DateTime1:
            case ChartType2.DateTime4:
            case ChartType2.DateTime5:
            case ChartType2.DateTime21:
            case ChartType2.DateTime24:
            case ChartType2.DateTime27:
            case ChartType2.DateTime28:
            case ChartType2.DateTime31:
            case ChartType2.DateTime34:
            case ChartType2.DateTime50:
            case ChartType2.DateTime53:
            case ChartType2.DateTime56:
                return LabelPosition2.Decimal;
            case ChartType2.Cjk1:
            case ChartType2.Cjk2:
            case ChartType2.DateTime37:
            case ChartType2.DateTime38:
            case ChartType2.DateTime39:
            case ChartType2.DateTime40:
            case ChartType2.DateTime41:
            case ChartType2.DateTime42:
            case ChartType2.DateTime43:
            case ChartType2.DateTime60:
            case ChartType2.DateTime61:
            case ChartType2.DateTime62:
            case ChartType2.DateTime63:
            case ChartType2.DateTime64:
                return LabelPosition2.Time;
            case ChartType2.DateTime44:
            case ChartType2.DateTime45:
            case ChartType2.DateTime46:
            case ChartType2.DateTime47:
            case ChartType2.DateTime48:
            case ChartType2.DateTime49:
                return LabelPosition2.Decimal;
            default:
                return LabelPosition2.General;
        }

    }
    /// <summary>
    /// 绘制文本
    /// </summary>
    public static void DrawRotatedText(RenderContext g, ChartLabel cell, Rectangle rectangle, string text, int rotation, Font font, Color color, TextAlignment horizontalAlignment, TextAlignment verticalAlignment)
    {
        // The state is saved first so that RestoreState at the end undoes the transforms and the
        // hint change below.
        GraphicsState state = g.Save();
        // Switches to anti-aliased text only when the context's bldf flag and the label's axdn
        // flag are both set and the current hint is different.
        if (cell.scj().axdm().bldf().axdn().acqb() && cell.scj().axdn().acqb() && g.TextHint() != TextRenderingHint.AntiAlias)
            g.ApplyTextHinting(TextRenderingHint.AntiAlias, false);

        StringFormat format = new StringFormat();
        SolidBrush brush = new SolidBrush(color);
        format.Alignment = TextMeasurer2.ToStringAlignment(horizontalAlignment);

        format.LineAlignment = TextMeasurer2.ToStringAlignment(verticalAlignment);
        // Only the absolute angle picks the branch, so -90 takes the 90 path but still rotates by
        // its own sign.
        int absRotationAngle = Math.Abs(rotation);
        switch (absRotationAngle)
        {
            case 0:
                g.DrawString(text, font, brush, rectangle, format);
                break;
            case 90:
                g.TranslateTransform((float)(rectangle.Left + rectangle.Width / 2), (float)(rectangle.Top + rectangle.Height / 2));
                g.RotateTransform((float)(-rotation));

                // After rotating about the centre, width and height swap and the box is centred on
                // the origin. Halves use integer division: a box (0, 0, 40, 100) moves the origin
                // to (20, 50) and becomes (-50, -20, 100, 40).
                rectangle = new Rectangle(-rectangle.Height / 2, -rectangle.Width / 2, rectangle.Height, rectangle.Width);
                g.DrawString(text, font, brush, rectangle, format);
                break;
            default:
                // Other angles measure the text on one unwrapped line no wider than the box's
                // diagonal, then draw it centred on the box centre. A 30 by 40 box allows a width
                // of 50.
                double d = Math.Sqrt(Math.Pow(rectangle.Width, 2) + Math.Pow(rectangle.Height, 2));
                format.FormatFlags = StringFormatFlags.NoWrap;
                SizeF tsize = g.MeasureString3(text, font, (int)d, format);

                g.TranslateTransform((float)(rectangle.Left + rectangle.Width / 2), (float)(rectangle.Top + rectangle.Height / 2));
                g.RotateTransform((float)(-rotation));
                RectangleF recf = new RectangleF(-tsize.Width / 2, -tsize.Height / 2, tsize.Width, tsize.Height);
                g.DrawString(text, font, brush, recf, format);
                break;
        }
        brush.Dispose();
        format.Dispose();
        g.RestoreState(state);
    }
    /// <summary>
    /// Copies series-level data labels onto point v when needed. It returns when bldj().bqan finds
    /// no entry for sheetIndex, or when the formatter of item v has no data labels. If those
    /// labels' ccgp() is already a ChartPoint, nothing changes. Otherwise the point's own
    /// DataLabels are fetched, filled from the current labels when ccgp() is a Series, and set back
    /// on the formatter.
    /// </summary>
    internal static void RefreshDataLabel(ChartContext2 context, int sheetIndex, int v)
    {
        DataPoint dataLabel = null;
        DrawingObject conditionFormattingRule = null;
        Chart chart;
        Series series;
        dataLabel = context.bldj().bqan(sheetIndex);
        DataLabels dLabels;
        string seriesName;
        if (dataLabel != null)
        {
            conditionFormattingRule = dataLabel.aqfl()[v];
            seriesName = dataLabel.GetSeriesName();
        }
        else
        {
            return;
        }

        var img = conditionFormattingRule.GetFormatter();
        if (img.GetDataLabels() == null)
            return;
        if (!(img.GetDataLabels().ccgp() is ChartPoint))
        {
            chart = context.GetTargetChart();
            // The series is looked up by name first, with the series at position sheetIndex as the
            // fallback when the name is not found.
            series = chart.cbvv(seriesName);
            if (series == null)
                series = chart.NSeries[sheetIndex];
            dLabels = series.Points.ccdq(v).DataLabels;
            // Copying happens only when the owner is a Series. Any other owner that is not a point
            // just has the point's labels assigned without copying.
            if (img.GetDataLabels().ccgp() is Series)
                dLabels.cceh(img.GetDataLabels(), new CopyOptions(CopyMode.None));
            img.SetDataLabels(dLabels);
        }
    }
}
