/*
 * Serialises one conditional formatting rule into a binary record held in Data.
 * WriteConditionRecord first sums the record size: fixed parts, the formula bodies, the entry's
 * own size and the type-specific Get*Size helpers. It then allocates the array and writes, in
 * order, the header, formula lengths, the style and extension block, formula bodies, flags,
 * priority, type code, type data, and finally the type-specific tail through the matching Write*
 * helper. Each size helper must agree byte for byte with its writer, because the array is sized
 * before anything is written. The condition field is set at the start of WriteConditionRecord and
 * read by AppendRangeInfo, so the helpers that raise errors depend on that call order.
 */
using System;
using System.Text;
using Aspose.Cells;

sealed class ConditionalFormatWriter3 : TaggedBlock
{
    /// <summary>
    /// Set by WriteConditionRecord and read by AppendRangeInfo to name the rule's range in error
    /// messages.
    /// </summary>
    FormatCondition condition;
    internal ConditionalFormatWriter3()
    {
        this.SetTag(2170);
    }
    internal void WriteConditionRecord(FormatConditionEntry entry)
    {
        this.condition = entry.condition;
        FormatConditionType type = this.condition.Type;
        byte[] formula1 = null;
        byte[] formula2 = null;
        byte conditionType;
        // 18 fixed bytes, to which each type adds its tail; the entry's own size and 24 more bytes
        // are added after the formulas.
        int size = 18;
        switch (type)
        {
            case FormatConditionType.CellValue:
                conditionType = 1;
                // Cell-value rules carry both formulas. Colour scale, data bar, top 10 and icon
                // set rules carry none and only add their tail size.
                formula1 = this.condition.GetFormula1Data();
                formula2 = this.condition.GetFormula2Data();
                break;
            case FormatConditionType.ColorScale:
                conditionType = 3;
                size += this.GetColorScaleSize(this.condition.ColorScale);
                break;
            case FormatConditionType.DataBar:
                conditionType = 4;
                size += this.GetDataBarSize(this.condition.DataBar);
                break;
            case FormatConditionType.Top10:
                conditionType = 5;
                // Matches the 6 bytes WriteTop10 writes: a code byte, two skipped bytes, a flag
                // byte and a 16-bit rank.
                size += 6;
                break;
            case FormatConditionType.IconSet:
                conditionType = 6;
                size += this.GetIconSetSize(this.condition.IconSet);
                break;
            default:
                // Every other type is written with code 2 and one formula. The entry's raw data is
                // used when present, in preference to the condition's formula.
                conditionType = 2;
                if (entry.rawData != null)
                {
                    formula1 = entry.rawData;
                }
                else
                {
                    formula1 = this.condition.GetFormula1Data();
                }
                break;
        }
        // Only formula bodies are stored, without their first 2 bytes, so a 10-byte formula adds
        // 8. formula2 counts only when formula1 exists.
        if (formula1 != null)
        {
            size += formula1.Length - 2;
            if (formula2 != null)
            {
                size += formula2.Length - 2;
            }
        }
        size = size + entry.ComputeSize();
        size += 24;
        // SetSize receives the total cast to short, while Data is allocated with the full int
        // size.
        this.SetSize((short)size);
        this.Data = new byte[size];
        // Bytes 0 and 1 hold 2170, the tag set in the constructor, low byte first; bytes 2 to 11
        // stay zero.
        this.Data[0] = 122;
        this.Data[1] = 8;
        int offset = 12;
        this.Data[offset] = conditionType;
        // Only cell-value rules write their own Operator; every other rule writes the code for
        // OperatorType.None.
        this.Data[offset + 1] = FormatIconRecord.GetOperatorCode((conditionType != 1 ? OperatorType.None : this.condition.Operator));
        offset += 2;
        // Two 16-bit body lengths follow the type and operator bytes; an absent formula leaves its
        // length at zero.
        if (formula1 != null)
        {
            Array.Copy(BitConverter.GetBytes((short)(formula1.Length - 2)), 0, this.Data, offset, 2);
            if (formula2 != null)
            {
                Array.Copy(BitConverter.GetBytes((short)(formula2.Length - 2)), 0, this.Data, offset + 2, 2);
            }
        }
        offset += 4;
        // The style record and extension list come before the formula bodies.
        offset = WriteFormulaBlock(entry.formulaData, entry.valueList, this.Data, offset);
        if (formula1 != null)
        {
            Array.Copy(formula1, 2, this.Data, offset, formula1.Length - 2);
            offset += formula1.Length - 2;
            if (formula2 != null)
            {
                Array.Copy(formula2, 2, this.Data, offset, formula2.Length - 2);
                offset += formula2.Length - 2;
            }
        }
        // Two bytes are skipped, then one flag byte that is 2 when StopIfTrue is set and 0
        // otherwise.
        offset += 2;
        if (this.condition.StopIfTrue)
        {
            this.Data[offset] = 2;
        }
        offset++;
        // Priority and type code are written as unsigned 16-bit values, so a priority outside 0 to
        // 65535 keeps only its low 16 bits.
        Array.Copy(BitConverter.GetBytes((ushort)this.condition.priority), 0, this.Data, offset, 2);
        offset += 2;
        Array.Copy(BitConverter.GetBytes((ushort)GetConditionTypeCode(this.condition)), 0, this.Data, offset, 2);
        offset += 2;
        // WriteConditionTypeData always advances 17 bytes.
        offset = WriteConditionTypeData(this.condition, this.Data, offset);
        type = this.condition.Type;
        // Cell-value, expression and other types without a tail end the record here.
        switch (type)
        {
            case FormatConditionType.ColorScale:
                offset = this.WriteColorScale(this.condition.ColorScale, this.Data, offset);
                return;
            case FormatConditionType.DataBar:
                offset = this.WriteDataBar(this.condition.DataBar, this.Data, offset);
                return;
            case FormatConditionType.Top10:
                offset = WriteTop10(this.condition.Top10, this.Data, offset);
                return;
            case FormatConditionType.IconSet:
                offset = this.WriteIconSet(this.condition.IconSet, this.Data, offset);
                return;
        }
    }
    /// <summary>
    /// Writes a length-prefixed block holding the style record bytes followed by the extension
    /// list, and returns the offset after it. The 4-byte length counts only the block's content.
    /// When neither part is present, the length stays zero and the block takes 6 bytes instead of
    /// 4. Example: a 20-byte style record with no extensions writes length 20 and returns
    /// startOffset plus 24.
    /// </summary>
    internal static int WriteFormulaBlock(CellStyleRecord styleRecord, CellExtensionData extensions, byte[] buffer, int startOffset)
    {
        int offset = startOffset;
        offset += 4;
        int blockStart = offset;
        if (styleRecord != null)
        {
            Array.Copy(styleRecord.GetData(), 0, buffer, offset, (int)styleRecord.GetSize());
            offset += styleRecord.GetSize();
        }
        if (extensions != null)
        {
            // The extensions start with a 6-byte header whose third and fourth bytes are 0xFF,
            // followed by the extension count as a 16-bit value.
            buffer[offset + 2] = byte.MaxValue;
            buffer[offset + 3] = byte.MaxValue;
            offset += 6;
            Array.Copy(BitConverter.GetBytes((ushort)extensions.Count), 0, buffer, offset, 2);
            offset += 2;
            offset = ExtensionCodec.WriteExtensions(extensions, buffer, offset);
        }
        if (offset > blockStart)
        {
            Array.Copy(BitConverter.GetBytes(offset - blockStart), 0, buffer, blockStart - 4, 4);
        }
        else
        {
            offset += 2;
        }
        return offset;
    }
    /// <summary>
    /// Maps the condition type to the record's 16-bit type code. The four text-match types share 8
    /// and are told apart by WriteConditionTypeData, and each time period has its own code. An
    /// unknown period or type falls back to 1, the expression code.
    /// </summary>
    internal static int GetConditionTypeCode(FormatCondition formatCondition)
    {
        FormatConditionType type = formatCondition.Type;
        switch (type)
        {
            case FormatConditionType.CellValue:
                return 0;
            case FormatConditionType.Expression:
                return 1;
            case FormatConditionType.ColorScale:
                return 2;
            case FormatConditionType.DataBar:
                return 3;
            case FormatConditionType.IconSet:
                return 4;
            case FormatConditionType.Top10:
                return 5;
            case FormatConditionType.UniqueValues:
                return 7;
            case FormatConditionType.ContainsText:
            case FormatConditionType.NotContainsText:
            case FormatConditionType.BeginsWith:
            case FormatConditionType.EndsWith:
                return 8;
            case FormatConditionType.ContainsBlanks:
                return 9;
            case FormatConditionType.NotContainsBlanks:
                return 10;
            case FormatConditionType.ContainsErrors:
                return 11;
            case FormatConditionType.NotContainsErrors:
                return 12;
            case FormatConditionType.TimePeriod:
                switch (formatCondition.TimePeriod)
                {
                    case TimePeriodType.Today:
                        return 15;
                    case TimePeriodType.Tomorrow:
                        return 16;
                    case TimePeriodType.Yesterday:
                        return 17;
                    case TimePeriodType.Last7Days:
                        return 18;
                    case TimePeriodType.LastMonth:
                        return 19;
                    case TimePeriodType.NextMonth:
                        return 20;
                    case TimePeriodType.ThisWeek:
                        return 21;
                    case TimePeriodType.NextWeek:
                        return 22;
                    case TimePeriodType.LastWeek:
                        return 23;
                    case TimePeriodType.ThisMonth:
                        return 24;
                    default:
                        return 1;
                }
            case FormatConditionType.AboveAverage:
                AboveAverage aboveAverage = formatCondition.AboveAverage;
                // Above and below average differ by one code, and including the average itself
                // gives a separate pair: 25 and 26 without it, 29 and 30 with it.
                if (aboveAverage.IsAboveAverage)
                {
                    if (aboveAverage.IsEqualAverage)
                    {
                        return 29;
                    }
                    return 25;
                }
                else
                {
                    if (aboveAverage.IsEqualAverage)
                    {
                        return 30;
                    }
                    return 26;
                }
            case FormatConditionType.DuplicateValues:
                return 27;
        }
        return 1;
    }
    /// <summary>
    /// Writes the byte 16 followed by a 16-byte type-specific area, and returns offset plus 17
    /// whatever the type. Types not listed leave the area zero.
    /// </summary>
    internal static int WriteConditionTypeData(FormatCondition formatCondition, byte[] buffer, int offset)
    {
        buffer[offset] = 16;
        offset++;
        FormatConditionType type = formatCondition.Type;
        switch (type)
        {
            case FormatConditionType.Top10:
                {
                    Top10 top = formatCondition.Top10;
                    byte flags = 0;
                    // Bit value 1 marks top rather than bottom and 2 marks percent, with the rank
                    // following as a 16-bit value. Example: top 10 percent writes flags 3 and rank
                    // 10.
                    if (!top.IsBottom)
                    {
                        flags = (byte)(flags | 1);
                    }
                    if (top.IsPercent)
                    {
                        flags = (byte)(flags | 2);
                    }
                    buffer[offset] = flags;
                    Array.Copy(BitConverter.GetBytes((short)top.Rank), 0, buffer, offset + 1, 2);
                    break;
                }
            case FormatConditionType.ContainsText:
                buffer[offset] = 0;
                break;
            case FormatConditionType.NotContainsText:
                buffer[offset] = 1;
                break;
            case FormatConditionType.BeginsWith:
                buffer[offset] = 2;
                break;
            case FormatConditionType.EndsWith:
                buffer[offset] = 3;
                break;
            case FormatConditionType.AboveAverage:
                Array.Copy(BitConverter.GetBytes((short)formatCondition.AboveAverage.StdDev), 0, buffer, offset, 2);
                break;
            case FormatConditionType.TimePeriod:
                {
                    short period = 0;
                    // These period codes have their own numbering, separate from the type codes of
                    // GetConditionTypeCode; a period not listed keeps 0, the same as Today.
                    switch (formatCondition.TimePeriod)
                    {
                        case TimePeriodType.Today:
                            period = 0;
                            break;
                        case TimePeriodType.Tomorrow:
                            period = 6;
                            break;
                        case TimePeriodType.Yesterday:
                            period = 1;
                            break;
                        case TimePeriodType.Last7Days:
                            period = 2;
                            break;
                        case TimePeriodType.LastMonth:
                            period = 5;
                            break;
                        case TimePeriodType.NextMonth:
                            period = 8;
                            break;
                        case TimePeriodType.ThisWeek:
                            period = 3;
                            break;
                        case TimePeriodType.NextWeek:
                            period = 7;
                            break;
                        case TimePeriodType.LastWeek:
                            period = 4;
                            break;
                        case TimePeriodType.ThisMonth:
                            period = 9;
                            break;
                    }
                    Array.Copy(BitConverter.GetBytes(period), 0, buffer, offset, 2);
                    break;
                }
        }
        return offset + 16;
    }
    /// <summary>
    /// The 22 bytes are the 6 header bytes and the 16-byte colour written by WriteDataBar; the two
    /// threshold values are added to them.
    /// </summary>
    int GetDataBarSize(DataBar dataBar)
    {
        return 22 + this.GetValueSize(dataBar.minCfvo) + this.GetValueSize(dataBar.maxCfvo);
    }
    int WriteDataBar(DataBar dataBar, byte[] buffer, int startOffset)
    {
        int offset = startOffset;
        offset += 3;
        // Bit value 2 of the flag byte, three bytes in, marks a hidden value. The minimum and
        // maximum bar lengths are stored as single bytes, so values above 255 keep only their low
        // byte.
        if (!dataBar.ShowValue)
        {
            buffer[offset] = (byte)(buffer[offset] | 2);
        }
        offset++;
        buffer[offset] = (byte)dataBar.MinLength;
        buffer[offset + 1] = (byte)dataBar.MaxLength;
        offset += 2;
        offset = WriteColor(dataBar.GetBarColor(), buffer, offset);
        offset = WriteValue(dataBar.MinCfvo, buffer, offset);
        offset = WriteValue(dataBar.MaxCfvo, buffer, offset);
        return offset;
    }
    /// <summary>
    /// Six header bytes, plus 32 bytes per stop on top of its threshold value: an 8-byte position
    /// after the value, and an 8-byte position and a 16-byte colour in the colour list. Example: a
    /// two-colour scale with Min and Max thresholds, 3 bytes each, needs 6 + 35 + 35 = 76.
    /// </summary>
    int GetColorScaleSize(ColorScale colorScale)
    {
        int size = 6;
        size += this.GetValueSize(colorScale.minCfvo) + 32;
        if (colorScale.HasThreeColors())
        {
            size += this.GetValueSize(colorScale.midCfvo) + 32;
        }
        size += this.GetValueSize(colorScale.maxCfvo) + 32;
        return size;
    }
    int WriteColorScale(ColorScale colorScale, byte[] buffer, int startOffset)
    {
        int offset = startOffset;
        offset += 3;
        bool threeColorScale = colorScale.HasThreeColors();
        // The stop count, 2 or 3, is written twice and followed by the byte 3.
        buffer[offset] = (byte)(threeColorScale ? 3 : 2);
        buffer[offset + 1] = buffer[offset];
        offset += 2;
        buffer[offset] = 3;
        offset++;
        offset = WriteValue(colorScale.MinCfvo, buffer, offset);
        // Each threshold is followed by its position as a double: the minimum's stays zero, the
        // middle's is 0.5 and the maximum's is 1.0.
        offset += 8;
        if (threeColorScale)
        {
            offset = WriteValue(colorScale.MidCfvo, buffer, offset);
            Array.Copy(BitConverter.GetBytes(0.5), 0, buffer, offset, 8);
            offset += 8;
        }
        offset = WriteValue(colorScale.MaxCfvo, buffer, offset);
        Array.Copy(BitConverter.GetBytes(1.0), 0, buffer, offset, 8);
        offset += 8;
        // The colour list repeats the positions before each 16-byte colour, again leaving 0 for
        // the minimum.
        offset += 8;
        offset = WriteColor(colorScale.minColor, buffer, offset);
        if (threeColorScale)
        {
            Array.Copy(BitConverter.GetBytes(0.5), 0, buffer, offset, 8);
            offset += 8;
            offset = WriteColor(colorScale.midColor, buffer, offset);
        }
        Array.Copy(BitConverter.GetBytes(1.0), 0, buffer, offset, 8);
        offset += 8;
        offset = WriteColor(colorScale.maxColor, buffer, offset);
        return offset;
    }
    /// <summary>
    /// 6 header bytes, plus each written threshold's value entry and 5 bytes that hold its
    /// greater-or-equal flag.
    /// </summary>
    int GetIconSetSize(IconSet iconSet)
    {
        int size = 6;
        // With fewer thresholds than icons, only those present are counted, but WriteIconSet then
        // throws before writing.
        if (iconSet.Cfvos.Count > 0)
        {
            int iconCount = (iconSet.Type == IconSetType.CustomSet) ? iconSet.Cfvos.Count : EnumStringConverter.GetIconSetIconCount(iconSet.Type);
            for (int i = 0; i < iconSet.Cfvos.Count && i < iconCount; i++)
            {
                size += this.GetValueSize(iconSet.Cfvos[i]) + 5;
            }
        }
        return size;
    }
    /// <summary>
    /// Writes the icon count, the set code and a flag byte (1 for hidden values, 4 for reversed
    /// order), then each threshold value followed by 5 bytes whose first byte is 1 for a
    /// greater-or-equal threshold.
    /// </summary>
    int WriteIconSet(IconSet iconSet, byte[] buffer, int startOffset)
    {
        int offset = startOffset;
        offset += 3;
        // Only the icon count the set type defines is counted and written; extra thresholds are
        // ignored.
        int iconCount = (iconSet.Type == IconSetType.CustomSet) ? iconSet.Cfvos.Count : EnumStringConverter.GetIconSetIconCount(iconSet.Type);
        buffer[offset] = (byte)iconCount;
        offset++;
        buffer[offset] = (byte)AlignmentCode.GetIconSetCode(iconSet.Type);
        offset++;
        if (!iconSet.ShowValue)
        {
            buffer[offset] = (byte)((int)buffer[offset] | 1);
        }
        if (iconSet.isReversed)
        {
            buffer[offset] = (byte)((int)buffer[offset] | 4);
        }
        offset++;
        // Too few thresholds raise an error naming the rule's first range.
        if (iconSet.Cfvos.Count < iconCount)
        {
            throw new CellsException(ExceptionType.ConditionalFormatting, this.AppendRangeInfo(null).Append("wrong icon set number").ToString());
        }
        for (int i = 0; i < iconCount; i++)
        {
            ConditionalFormattingValue conditionalFormattingValue = iconSet.Cfvos[i];
            offset = ConditionalFormatWriter3.WriteValue(conditionalFormattingValue, buffer, offset);
            if (conditionalFormattingValue.IsGTE)
            {
                buffer[offset] = 1;
            }
            offset += 5;
        }
        return offset;
    }
    /// <summary>
    /// Writes 6 bytes: the code 4, two zero bytes, a flag byte with bit value 1 for top and 2 for
    /// percent, and the rank as a 16-bit value.
    /// </summary>
    static int WriteTop10(Top10 top10, byte[] buffer, int startOffset)
    {
        int offset = startOffset;
        buffer[offset] = 4;
        offset += 3;
        if (!top10.IsBottom)
        {
            buffer[offset] = (byte)(buffer[offset] | 1);
        }
        if (top10.IsPercent)
        {
            buffer[offset] = (byte)(buffer[offset] | 2);
        }
        offset++;
        Array.Copy(BitConverter.GetBytes((short)top10.Rank), 0, buffer, offset, 2);
        offset += 2;
        return offset;
    }
    /// <summary>
    /// Returns the bytes WriteValue will use for one threshold. Numeric-style values take 11: a
    /// type byte, 2 zero bytes and an 8-byte double. A cell reference whose data is longer than 2
    /// bytes takes a type byte plus all of its data instead. Minimum, maximum and automatic bounds
    /// take 3, and any other type takes 0, because WriteValue writes nothing for it.
    /// </summary>
    int GetValueSize(ConditionalFormattingValue value)
    {
        FormatConditionValueType type = value.Type;
        switch (type)
        {
            case FormatConditionValueType.Formula:
            case FormatConditionValueType.Number:
            case FormatConditionValueType.Percent:
            case FormatConditionValueType.Percentile:
                if (value.IsCellReference())
                {
                    // A cell reference without data raises an error naming the rule's first range.
                    if (value.GetCellData() == null)
                    {
                        throw new CellsException(ExceptionType.ConditionalFormatting, this.AppendRangeInfo(null).Append("Cell value is null").ToString());
                    }
                    if (value.GetCellData().Length > 2)
                    {
                        return 1 + value.GetCellData().Length;
                    }
                }
                return 11;
            case FormatConditionValueType.Min:
            case FormatConditionValueType.Max:
            case FormatConditionValueType.AutomaticMin:
            case FormatConditionValueType.AutomaticMax:
                return 3;
        }
        return 0;
    }
    /// <summary>
    /// Writes a one-byte value code (1 number, 2 minimum, 3 maximum, 4 percent, 5 percentile, 7
    /// formula) and then the data. Automatic bounds share the plain minimum and maximum codes and
    /// carry 2 zero bytes.
    /// </summary>
    static int WriteValue(ConditionalFormattingValue value, byte[] buffer, int offset)
    {
        FormatConditionValueType type = value.Type;
        switch (type)
        {
            case FormatConditionValueType.Formula:
                buffer[offset] = 7;
                offset++;
                offset = ConditionalFormatWriter3.WriteValueData(value, buffer, offset);
                break;
            case FormatConditionValueType.Min:
            case FormatConditionValueType.AutomaticMin:
                buffer[offset] = 2;
                offset += 3;
                break;
            case FormatConditionValueType.Max:
            case FormatConditionValueType.AutomaticMax:
                buffer[offset] = 3;
                offset += 3;
                break;
            case FormatConditionValueType.Number:
                buffer[offset] = 1;
                offset++;
                offset = ConditionalFormatWriter3.WriteValueData(value, buffer, offset);
                break;
            case FormatConditionValueType.Percent:
                buffer[offset] = 4;
                offset++;
                offset = ConditionalFormatWriter3.WriteValueData(value, buffer, offset);
                break;
            case FormatConditionValueType.Percentile:
                buffer[offset] = 5;
                offset++;
                offset = ConditionalFormatWriter3.WriteValueData(value, buffer, offset);
                break;
        }
        return offset;
    }
    /// <summary>
    /// Cell-reference data longer than 2 bytes is copied whole, unlike formula bodies, which drop
    /// their first 2 bytes. Otherwise 2 zero bytes and the numeric value as a double are written.
    /// </summary>
    static int WriteValueData(ConditionalFormattingValue value, byte[] buffer, int offset)
    {
        if (value.IsCellReference() && value.GetCellData() != null && value.GetCellData().Length > 2)
        {
            Array.Copy(value.GetCellData(), 0, buffer, offset, value.GetCellData().Length);
            return offset + value.GetCellData().Length;
        }
        offset += 2;
        Array.Copy(BitConverter.GetBytes(value.GetNumericValue()), 0, buffer, offset, 8);
        offset += 8;
        return offset;
    }
    /// <summary>
    /// Always takes 16 bytes: a 4-byte kind field (1 indexed, 3 theme, 2 RGB), a 4-byte value and
    /// an 8-byte tint. Automatic colours leave all 16 bytes zero.
    /// </summary>
    internal static int WriteColor(CellColor2 color, byte[] buffer, int startOffset)
    {
        int offset = startOffset;
        ColorType type = color.GetColorType();
        switch (type)
        {
            case ColorType.Automatic:
            case ColorType.AutomaticIndex:
                return offset + 16;
            case ColorType.IndexedColor:
                buffer[offset] = 1;
                offset += 4;
                Array.Copy(BitConverter.GetBytes(color.GetIndexedValue()), 0, buffer, offset, 4);
                break;
            case ColorType.Theme:
                buffer[offset] = 3;
                offset += 4;
                Array.Copy(BitConverter.GetBytes(color.GetIndexedValue()), 0, buffer, offset, 4);
                break;
            default:
                {
                    buffer[offset] = 2;
                    offset += 4;
                    // RGB colours store bits 16 to 23, 8 to 15 and 0 to 7 in that order and drop
                    // the top byte, so 0x00112233 is written as 0x11, 0x22, 0x33.
                    int argb = color.GetIndexedValue();
                    buffer[offset] = (byte)((argb & 16711680) >> 16);
                    buffer[offset + 1] = (byte)((argb & 65280) >> 8);
                    buffer[offset + 2] = (byte)(argb & 255);
                    break;
                }
        }
        offset += 4;
        Array.Copy(BitConverter.GetBytes(color.GetTint()), 0, buffer, offset, 8);
        offset += 8;
        return offset;
    }
    /// <summary>
    /// Builds an error prefix from ApplyForRange:=, the sheet name, an exclamation mark, a
    /// reference to the first area of the condition's collection and ,0. It reads condition, so it
    /// works only after WriteConditionRecord has set it, and it needs at least one area.
    /// </summary>
    StringBuilder AppendRangeInfo(StringBuilder builder)
    {
        CellArea cellArea = this.condition.collection.areas[0];
        if (builder == null)
        {
            builder = new StringBuilder();
        }
        builder.Append("ApplyForRange:=");
        builder.Append(this.condition.collection.owner.worksheet.Name).Append('!');
        CellAreaOps.AppendRangeReference(builder, cellArea.StartRow, cellArea.StartColumn, cellArea.EndRow, cellArea.EndColumn);
        builder.Append(",0");
        return builder;
    }
}
