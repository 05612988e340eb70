internal partial class SheetRecordLoader2 : BaseRecordReader
{
    /// <summary>
    /// Decodes one condition's type byte and the payload after it into the condition's
    /// FormatConditionType and sub-objects, then optionally reads an extension block chosen by
    /// extensionType. The kind payload starts one byte past offset, and the extension block starts
    /// 17 bytes past offset. Kinds not listed, such as 6, 13, 14 or 28, leave the condition
    /// unchanged. ReadConditionalFormatting2 calls this with hasExtension false, so there only the
    /// kind switch runs.
    /// </summary>
    private void ReadConditionRecord(Aspose.Cells.FormatCondition condition, int kind, int offset, bool hasExtension, int extensionType)
    {
        int pos = offset;
        // Skips the single byte at offset, so every kind-specific read below starts at offset + 1.
        pos++;
        switch (kind)
        {

            // Kind 0 keeps an Expression type already set, for example by ReadConditionHeader, and
            // otherwise makes the condition CellValue.
            case 0:
            {
                if (condition.conditionType != Aspose.Cells.FormatConditionType.Expression)
                {
                    condition.conditionType = Aspose.Cells.FormatConditionType.CellValue;
                }
                break;
            }

            case 1:
            {
                condition.conditionType = Aspose.Cells.FormatConditionType.Expression;
                break;
            }

            case 2:
            {
                condition.conditionType = Aspose.Cells.FormatConditionType.ColorScale;
                // The color scale, data bar and icon set objects are created empty here; their
                // values come only from the matching extension case below.
                Aspose.Cells.ColorScale colorScale = new Aspose.Cells.ColorScale(condition);
                condition.SetColorScale(colorScale);
                break;
            }

            case 3:
            {
                condition.conditionType = Aspose.Cells.FormatConditionType.DataBar;
                Aspose.Cells.DataBar dataBar = new Aspose.Cells.DataBar(condition);
                condition.SetDataBar(dataBar);
                break;
            }

            case 4:
            {
                condition.conditionType = Aspose.Cells.FormatConditionType.IconSet;
                Aspose.Cells.IconSet iconSet = new Aspose.Cells.IconSet(condition);
                condition.SetIconSet(iconSet);
                break;
            }

            case 5:
            {
                condition.conditionType = Aspose.Cells.FormatConditionType.Top10;
                Aspose.Cells.Top10 top10 = new Aspose.Cells.Top10();
                condition.SetTop10(top10);
                // Flags byte: bit 0 clear means bottom, and bit 1 set means percent. The rank is
                // the little-endian ushort right after the flags byte. Example: flags 0x02 with
                // rank bytes 0A 00 gives bottom, percent, rank 10.
                top10.IsBottom = (RecordData[pos] & 1) == 0;
                top10.IsPercent = (RecordData[pos] & 2) != 0;
                top10.Rank = System.BitConverter.ToUInt16(RecordData, pos + 1);
                break;
            }

            case 7:
            {
                condition.conditionType = Aspose.Cells.FormatConditionType.UniqueValues;
                break;
            }

            case 8:
            {
                // Text conditions depend on formula1 data already being attached and decoding to
                // text. If either is missing, neither the type nor Text changes.
                if (condition.GetFormula1Data() != null)
                {
                    SheetRecordLoader2.FormulaTextReader reader = new SheetRecordLoader2.FormulaTextReader();
                    string text = reader.ReadText(condition.GetFormula1Data());
                    if (text != null)
                    {
                        // The byte at pos selects the text operator. A value above 3 leaves the
                        // type as it was but still stores the text.
                        switch (RecordData[pos])
                        {

                            case 0:
                            {
                                condition.conditionType = Aspose.Cells.FormatConditionType.ContainsText;
                                break;
                            }

                            case 1:
                            {
                                condition.conditionType = Aspose.Cells.FormatConditionType.NotContainsText;
                                break;
                            }

                            case 2:
                            {
                                condition.conditionType = Aspose.Cells.FormatConditionType.BeginsWith;
                                break;
                            }

                            case 3:
                            {
                                condition.conditionType = Aspose.Cells.FormatConditionType.EndsWith;
                                break;
                            }
                        }
                        condition.Text = text;
                    }
                }
                break;
            }

            case 9:
            {
                condition.conditionType = Aspose.Cells.FormatConditionType.ContainsBlanks;
                break;
            }

            case 10:
            {
                condition.conditionType = Aspose.Cells.FormatConditionType.NotContainsBlanks;
                break;
            }

            case 11:
            {
                condition.conditionType = Aspose.Cells.FormatConditionType.ContainsErrors;
                break;
            }

            case 12:
            {
                condition.conditionType = Aspose.Cells.FormatConditionType.NotContainsErrors;
                break;
            }

            case 15:
            {
                // Kinds 15 through 24 all become TimePeriod and differ only in the period they
                // set.
                condition.conditionType = Aspose.Cells.FormatConditionType.TimePeriod;
                condition.TimePeriod = Aspose.Cells.TimePeriodType.Today;
                break;
            }

            case 16:
            {
                condition.conditionType = Aspose.Cells.FormatConditionType.TimePeriod;
                condition.TimePeriod = Aspose.Cells.TimePeriodType.Tomorrow;
                break;
            }

            case 17:
            {
                condition.conditionType = Aspose.Cells.FormatConditionType.TimePeriod;
                condition.TimePeriod = Aspose.Cells.TimePeriodType.Yesterday;
                break;
            }

            case 18:
            {
                condition.conditionType = Aspose.Cells.FormatConditionType.TimePeriod;
                condition.TimePeriod = Aspose.Cells.TimePeriodType.Last7Days;
                break;
            }

            case 19:
            {
                condition.conditionType = Aspose.Cells.FormatConditionType.TimePeriod;
                condition.TimePeriod = Aspose.Cells.TimePeriodType.LastMonth;
                break;
            }

            case 20:
            {
                condition.conditionType = Aspose.Cells.FormatConditionType.TimePeriod;
                condition.TimePeriod = Aspose.Cells.TimePeriodType.NextMonth;
                break;
            }

            case 21:
            {
                condition.conditionType = Aspose.Cells.FormatConditionType.TimePeriod;
                condition.TimePeriod = Aspose.Cells.TimePeriodType.ThisWeek;
                break;
            }

            case 22:
            {
                condition.conditionType = Aspose.Cells.FormatConditionType.TimePeriod;
                condition.TimePeriod = Aspose.Cells.TimePeriodType.NextWeek;
                break;
            }

            case 23:
            {
                condition.conditionType = Aspose.Cells.FormatConditionType.TimePeriod;
                condition.TimePeriod = Aspose.Cells.TimePeriodType.LastWeek;
                break;
            }

            case 24:
            {
                condition.conditionType = Aspose.Cells.FormatConditionType.TimePeriod;
                condition.TimePeriod = Aspose.Cells.TimePeriodType.ThisMonth;
                break;
            }

            case 25:
            {
                // Kinds 25, 26, 29 and 30 all become AboveAverage. 25 is above, 26 is below, 29 is
                // above-or-equal and 30 is below-or-equal. Each reads StdDev from the ushort at
                // pos.
                condition.conditionType = Aspose.Cells.FormatConditionType.AboveAverage;
                condition.AboveAverage.IsAboveAverage = true;
                condition.AboveAverage.IsEqualAverage = false;
                condition.AboveAverage.StdDev = System.BitConverter.ToUInt16(RecordData, pos);
                break;
            }

            case 26:
            {
                condition.conditionType = Aspose.Cells.FormatConditionType.AboveAverage;
                condition.AboveAverage.IsAboveAverage = false;
                condition.AboveAverage.IsEqualAverage = false;
                condition.AboveAverage.StdDev = System.BitConverter.ToUInt16(RecordData, pos);
                break;
            }

            case 27:
            {
                condition.conditionType = Aspose.Cells.FormatConditionType.DuplicateValues;
                break;
            }

            case 29:
            {
                condition.conditionType = Aspose.Cells.FormatConditionType.AboveAverage;
                condition.AboveAverage.IsAboveAverage = true;
                condition.AboveAverage.IsEqualAverage = true;
                condition.AboveAverage.StdDev = System.BitConverter.ToUInt16(RecordData, pos);
                break;
            }

            case 30:
            {
                condition.conditionType = Aspose.Cells.FormatConditionType.AboveAverage;
                condition.AboveAverage.IsAboveAverage = false;
                condition.AboveAverage.IsEqualAverage = true;
                condition.AboveAverage.StdDev = System.BitConverter.ToUInt16(RecordData, pos);
                break;
            }
        }

        // Jumps over a fixed 16-byte region so that pos reaches the start of the extension block.
        pos += 16;
        if (hasExtension)
        {
            switch (extensionType)
            {

                case 3:
                {
                    // An existing ColorScale object, made by kind 2, is reused rather than
                    // replaced. A new one is created only when the type differs.
                    Aspose.Cells.ColorScale colorScale = null;
                    if (condition.Type != Aspose.Cells.FormatConditionType.ColorScale)
                    {
                        condition.conditionType = Aspose.Cells.FormatConditionType.ColorScale;
                        colorScale = new Aspose.Cells.ColorScale(condition);
                        condition.SetColorScale(colorScale);
                    }
                    else
                    {
                        colorScale = condition.ColorScale;
                    }

                    // The value count is the byte three bytes into the block. The header is 6
                    // bytes long, so the first value starts at pos + 6.
                    int count = RecordData[pos + 3];
                    pos += 6;
                    int index;
                    for (index = 0; index < count; index++)
                    {
                        Aspose.Cells.ConditionalFormattingValue value = new Aspose.Cells.ConditionalFormattingValue(condition);
                        pos = this.ReadCfValue(pos, value);
                        // Maps the slot order to min, mid and max. With count 3, index 0 is min, 1
                        // is mid and 2 is max. With count 2, index 0 is min and index 1 is max. A
                        // count above 3 sends every later index past 2 to mid.
                        if (index == 0)
                        {
                            colorScale.minCfvo = value;
                        }
                        else if (index == 2)
                        {
                            colorScale.maxCfvo = value;
                        }
                        else if (count == 2)
                        {
                            colorScale.maxCfvo = value;
                        }
                        else
                        {
                            colorScale.midCfvo = value;
                        }

                        // Each value is followed by 8 bytes that are skipped.
                        pos += 8;
                    }

                    for (int colorIndex = 0; colorIndex < count; colorIndex++)
                    {
                        // Each color entry has 8 skipped bytes and then a 16-byte color read by
                        // ReadColor. The colors are mapped to min, mid and max by the same rules
                        // as the values.
                        pos += 8;
                        CellColor2 color = this.ReadColor(RecordData, pos);
                        pos += 16;
                        if (colorIndex == 0)
                        {
                            colorScale.minColor = color;
                        }
                        else if (colorIndex == 2)
                        {
                            colorScale.maxColor = color;
                        }
                        else if (count == 2)
                        {
                            colorScale.maxColor = color;
                        }
                        else
                        {
                            colorScale.midColor = color;
                        }
                    }

                    break;
                }

                case 4:
                {
                    Aspose.Cells.DataBar dataBar = null;
                    if (condition.Type != Aspose.Cells.FormatConditionType.DataBar)
                    {
                        condition.conditionType = Aspose.Cells.FormatConditionType.DataBar;
                        dataBar = new Aspose.Cells.DataBar(condition);
                        condition.SetDataBar(dataBar);
                    }
                    else
                    {
                        dataBar = condition.DataBar;
                    }

                    // Moves past 3 bytes to a flags byte, where bit 1 set hides the value.
                    pos += 3;
                    dataBar.ShowValue = (RecordData[pos] & 2) == 0;
                    pos++;
                    // The minimum and maximum bar lengths are single bytes taken as they stand, so
                    // each is 0–255.
                    dataBar.MinLength = RecordData[pos];
                    dataBar.MaxLength = RecordData[pos + 1];
                    pos += 2;
                    dataBar.SetBarColor(this.ReadColor(RecordData, pos));
                    pos += 16;
                    // The stream stores the min value first and then the max value. Each
                    // ReadCfValue returns the position after what it read, so the two reads must
                    // happen in this order.
                    Aspose.Cells.ConditionalFormattingValue minValue = new Aspose.Cells.ConditionalFormattingValue(condition);
                    pos = this.ReadCfValue(pos, minValue);
                    Aspose.Cells.ConditionalFormattingValue maxValue = new Aspose.Cells.ConditionalFormattingValue(condition);
                    pos = this.ReadCfValue(pos, maxValue);
                    dataBar.SetMaxCfvo(maxValue);
                    dataBar.SetMinCfvo(minValue);
                    break;
                }

                case 5:
                {
                    if (condition.Type != Aspose.Cells.FormatConditionType.Top10)
                    {
                        condition.conditionType = Aspose.Cells.FormatConditionType.Top10;
                        Aspose.Cells.Top10 top10 = new Aspose.Cells.Top10();
                        condition.SetTop10(top10);
                    }

                    // Moves 3 bytes to the flags byte, which uses the same bit layout as kind 5.
                    // The two-byte rank follows it.
                    pos += 2;
                    pos++;
                    condition.Top10.IsBottom = (RecordData[pos] & 1) == 0;
                    condition.Top10.IsPercent = (RecordData[pos] & 2) != 0;
                    pos++;
                    condition.Top10.Rank = System.BitConverter.ToUInt16(RecordData, pos);
                    pos += 2;
                    break;
                }

                case 6:
                {
                    if (condition.Type != Aspose.Cells.FormatConditionType.IconSet)
                    {
                        condition.conditionType = Aspose.Cells.FormatConditionType.IconSet;
                        Aspose.Cells.IconSet iconSet = new Aspose.Cells.IconSet(condition);
                        condition.SetIconSet(iconSet);
                    }

                    // The icon count is the byte three bytes into the block. It is followed by the
                    // icon-set type byte and a flags byte. In the flags byte, bit 0 clear shows
                    // the value and bit 2 set reverses the order.
                    pos += 3;
                    int count = RecordData[pos];
                    pos++;
                    condition.IconSet.SetIconSetType(AlignmentCode.ToIconSetType(RecordData[pos]));
                    pos++;
                    condition.IconSet.ShowValue = (RecordData[pos] & 1) == 0;
                    condition.IconSet.reverse = (RecordData[pos] & 4) != 0;
                    pos++;
                    int index;
                    for (index = 0; index < count; index++)
                    {
                        Aspose.Cells.ConditionalFormattingValue value = new Aspose.Cells.ConditionalFormattingValue(condition);
                        // The value is added to Cfvos before it is filled, so ReadCfValue
                        // populates the stored object in place.
                        condition.IconSet.Cfvos.AddValue(value);
                        pos = this.ReadCfValue(pos, value);
                        // The byte right after each value is 1 when the comparison is
                        // greater-or-equal. It is followed by 5 bytes before the next value, so
                        // each entry after the value takes 5 bytes.
                        value.IsGTE = RecordData[pos] == 1;
                        pos += 5;
                    }

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Reads a 16-byte color entry. The type byte is at offset, a 4-byte value at offset + 4, and
    /// an 8-byte tint double at offset + 8. Type 4 returns an unset color with no tint read. Type 0
    /// and unknown type bytes set no color but still read the tint.
    /// </summary>
    private CellColor2 ReadColor(byte[] data, int offset)
    {
        CellColor2 color = new CellColor2(false);
        Aspose.Cells.ColorType colorType = Aspose.Cells.ColorType.Automatic;
        switch (data[offset])
        {

            case 0:
            {
                colorType = Aspose.Cells.ColorType.Automatic;
                break;
            }

            case 1:
            {
                colorType = Aspose.Cells.ColorType.IndexedColor;
                color.SetColor(colorType, System.BitConverter.ToInt32(data, offset + 4));
                break;
            }

            case 2:
            {
                colorType = Aspose.Cells.ColorType.RGB;
                // The channel bytes at +4, +5, +6 and +7 are taken as red, green, blue and alpha,
                // then packed into one ARGB int.
                color.SetColor(Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(RecordData[offset + 7], RecordData[offset + 4], RecordData[offset + 5], RecordData[offset + 6]).ToArgb());
                break;
            }

            case 3:
            {
                colorType = Aspose.Cells.ColorType.Theme;
                color.SetColor(colorType, System.BitConverter.ToInt32(data, offset + 4));
                break;
            }

            case 4:
            {
                return color;
            }
        }

        color.SetTint(System.BitConverter.ToDouble(data, offset + 8));
        return color;
    }

    /// <summary>
    /// Reads one threshold value: a type byte followed by an optional payload. It returns the
    /// position just past what it consumed. Min and Max consume 3 bytes with no payload. Number,
    /// Percent, Percentile and Formula read their payload through ReadCfValueData. An unrecognized
    /// type byte consumes nothing, returns offset unchanged, and leaves value.Type unset.
    /// </summary>
    private int ReadCfValue(int offset, Aspose.Cells.ConditionalFormattingValue value)
    {
        int pos = offset;
        switch (RecordData[pos])
        {

            case 1:
            {
                value.Type = Aspose.Cells.FormatConditionValueType.Number;
                return this.ReadCfValueData(pos + 1, value);
            }

            case 2:
            {
                value.Type = Aspose.Cells.FormatConditionValueType.Min;
                return pos + 3;
            }

            case 3:
            {
                value.Type = Aspose.Cells.FormatConditionValueType.Max;
                return pos + 3;
            }

            case 4:
            {
                value.Type = Aspose.Cells.FormatConditionValueType.Percent;
                return this.ReadCfValueData(pos + 1, value);
            }

            case 5:
            {
                value.Type = Aspose.Cells.FormatConditionValueType.Percentile;
                return this.ReadCfValueData(pos + 1, value);
            }

            case 7:
            {
                value.Type = Aspose.Cells.FormatConditionValueType.Formula;
                return this.ReadCfValueData(pos + 1, value);
            }

            default:
            {
                return pos;
            }
        }
    }

    /// <summary>
    /// The payload starts with a 2-byte length. A non-zero length means formula bytes. These are
    /// copied together with their length prefix, so a length of 5 stores 7 bytes and returns offset
    /// + 7. A zero length means a double follows the prefix, and the method returns offset + 10.
    /// </summary>
    private int ReadCfValueData(int offset, Aspose.Cells.ConditionalFormattingValue value)
    {
        if (System.BitConverter.ToUInt16(RecordData, offset) != 0)
        {
            byte[] data = new byte[System.BitConverter.ToUInt16(RecordData, offset) + 2];
            System.Array.Copy(RecordData, offset, data, 0, data.Length);
            value.SetFormulaData(data);
            return offset + data.Length;
        }
        else
        {
            value.SetNumber(System.BitConverter.ToDouble(RecordData, offset + 2));
            return offset + 10;
        }
    }

    /// <summary>
    /// Applies a record that either updates an existing condition in a known collection or adds a
    /// new condition from the record that follows. It is skipped entirely when the load filter
    /// excludes conditional formatting.
    /// </summary>
    private void ReadConditionalFormatting2(BinaryStreamReader reader)
    {
        if ((LoadFilter & Aspose.Cells.LoadDataFilterOptions.ConditionalFormatting) == 0)
        {
            SkipRecord(reader);
            return;
        }

        this.ReadRecordData(reader, 2);
        int pos;
        Aspose.Cells.FormatCondition condition;
        Aspose.Cells.FormatConditionCollection conditions;
        // The ushort at byte 16 is looked up in ObjectTable. ReadConditionalFormattingCollection
        // filled that table with collection indexes. A missing entry means there is no collection
        // to update, so the record is ignored.
        int index = System.BitConverter.ToUInt16(RecordData, 16);
        if (ObjectTable[index] == null)
        {
            return;
        }

        index = (int)ObjectTable[index];
        conditions = CurrentSheet.conditionalFormattings[index];
        int conditionIndex;
        Aspose.Cells.FormatCondition newCondition;
        // Byte 12 set to zero means an in-place update of an existing condition. Any other value
        // means a new condition follows in a separate record.
        if (RecordData[12] == 0)
        {
            pos = 18;
            conditionIndex = System.BitConverter.ToUInt16(RecordData, pos);
            // A condition index outside the collection drops the record instead of indexing past
            // the list.
            if (conditionIndex < 0 || conditionIndex >= conditions.Count)
            {
                return;
            }

            pos += 2;
            condition = conditions[conditionIndex];
            // Record layout from byte 20: operator byte, kind byte, ushort priority at 22, flags
            // at 24 (bit 1 is StopIfTrue), and a style-present byte at 25. An optional style block
            // starts at 26.
            condition.operatorType = AlignmentCode.ToOperatorType(RecordData[pos]);
            pos++;
            int kind = RecordData[pos];
            pos++;
            condition.priority = System.BitConverter.ToUInt16(RecordData, pos);
            // Keeps the shared nextPriority above every priority read, so conditions added later
            // never reuse one. Example: priority 7 with nextPriority 5 raises it to 8.
            if (condition.priority >= conditions.parent.nextPriority)
            {
                conditions.parent.nextPriority = condition.priority + 1;
            }

            pos += 2;
            condition.StopIfTrue = (RecordData[pos] & 2) != 0;
            if (RecordData[pos + 1] != 0)
            {
                pos += 2;
                // ReadStyledBlock returns the position after the style, so the kind payload starts
                // wherever the style ended.
                pos = this.ReadStyledBlock(pos, condition.Style);
            }
            else
            {
                pos += 2;
            }

            this.ReadConditionRecord(condition, kind, pos, false, 0);
        }
        else
        {
            // Peeks at the next record id. If it is not 2170, the two id bytes are pushed back so
            // the caller's loop reads that record normally.
            CurrentRecordId = reader.ReadUInt16(ReadBuffer);
            if (CurrentRecordId != 2170)
            {
                reader.SeekRelative(-2);
                return;
            }

            newCondition = new Aspose.Cells.FormatCondition(conditions);
            this.ReadFormatCondition(reader, newCondition);
            conditions.AddCondition(newCondition);
            return;
        }
    }

    /// <summary>
    /// Reads a run of records that builds conditional formatting collections. It creates one
    /// collection for this record and one for each later 432 record, and adds one condition for
    /// each 433 record to the most recent collection. Any other id ends the run, and its two id
    /// bytes are pushed back for the caller.
    /// </summary>
    private void ReadConditionalFormattingCollection(BinaryStreamReader reader)
    {
        if ((LoadFilter & Aspose.Cells.LoadDataFilterOptions.ConditionalFormatting) == 0)
        {
            SkipRecord(reader);
            return;
        }

        this.ReadRecordData(reader, 2);
        Aspose.Cells.ConditionalFormattingCollection formattings = CurrentSheet.GetConditionalFormattings();
        int index = formattings.Add();
        Aspose.Cells.FormatConditionCollection conditions = formattings[index];
        conditions.ReadHeader(RecordData, RecordLength);
        // Maps the header's ushort at byte 2, shifted right by one, to the new collection's index
        // so that later records can find the collection through ObjectTable.
        ObjectTable[System.BitConverter.ToUInt16(RecordData, 2) >> 1] = index;
        while (true)
        {
            CurrentRecordId = reader.ReadUInt16(ReadBuffer);
            switch (CurrentRecordId)
            {

                case 432:
                {
                    this.ReadRecordData(reader, 0);
                    index = formattings.Add();
                    conditions = formattings[index];
                    conditions.ReadHeader(RecordData, RecordLength);
                    ObjectTable[System.BitConverter.ToUInt16(RecordData, 2) >> 1] = index;
                    continue;
                }

                case 433:
                {
                    this.ReadRecordData(reader, 0);
                    Aspose.Cells.FormatCondition condition = new Aspose.Cells.FormatCondition(conditions);
                    this.ReadConditionHeader(condition);
                    // Conditions read here get priorities in read order from the counter shared by
                    // all collections on the sheet, and always stop if true.
                    condition.priority = formattings.nextPriority;
                    formattings.nextPriority++;
                    condition.StopIfTrue = true;
                    conditions.AddCondition(condition);
                    continue;
                }

                default:
                {
                    break;
                }
            }

            break;
        }

        reader.SeekRelative(-2);
        return;
    }

    /// <summary>
    /// Fills a condition from the current record header. Byte 0 gives the type: 0 or 1 means
    /// CellValue, 2 means Expression, and other values leave the type as it was. Byte 1 gives the
    /// operator, with values outside 0–8 keeping the existing operator. The ushorts at 2 and 4 are
    /// the lengths of formula1 and formula2. The style starts at byte 6, and formula1 starts
    /// wherever the style ends.
    /// </summary>
    internal void ReadConditionHeader(Aspose.Cells.FormatCondition condition)
    {
        byte kind = RecordData[0];
        if (kind <= 1)
        {
            condition.Type = Aspose.Cells.FormatConditionType.CellValue;
        }
        else if (kind == 2)
        {
            condition.Type = Aspose.Cells.FormatConditionType.Expression;
        }

        kind = RecordData[1];
        switch (kind)
        {

            case 0:
            {
                condition.operatorType = Aspose.Cells.OperatorType.None;
                break;
            }

            case 1:
            {
                condition.operatorType = Aspose.Cells.OperatorType.Between;
                break;
            }

            case 2:
            {
                condition.operatorType = Aspose.Cells.OperatorType.NotBetween;
                break;
            }

            case 3:
            {
                condition.operatorType = Aspose.Cells.OperatorType.Equal;
                break;
            }

            case 4:
            {
                condition.operatorType = Aspose.Cells.OperatorType.NotEqual;
                break;
            }

            case 5:
            {
                condition.operatorType = Aspose.Cells.OperatorType.GreaterThan;
                break;
            }

            case 6:
            {
                condition.operatorType = Aspose.Cells.OperatorType.LessThan;
                break;
            }

            case 7:
            {
                condition.operatorType = Aspose.Cells.OperatorType.GreaterOrEqual;
                break;
            }

            case 8:
            {
                condition.operatorType = Aspose.Cells.OperatorType.LessOrEqual;
                break;
            }
        }

        int length = System.BitConverter.ToInt16(RecordData, 2);
        int pos = ReadCellStyle(RecordData, 6, condition.Style, RecordLength);
        // A negative length, a negative style end, or a formula running past the record stops the
        // read. In that case the style is kept but no formula is attached.
        if (length < 0 || pos < 0 || pos + length > RecordLength || pos + length > RecordData.Length)
        {
            return;
        }

        // The stored formula is the raw bytes with a 2-byte length prefix added. Example: a length
        // of 10 produces a 12-byte array.
        byte[] data = new byte[length + 2];
        // Only the first two bytes of the int's byte form are copied, and they become the prefix.
        System.Array.Copy(System.BitConverter.GetBytes(length), 0, data, 0, 2);
        System.Array.Copy(RecordData, pos, data, 2, length);
        condition.SetFormula1Data(data);
        // A second formula is read only for Between and NotBetween. It sits directly after
        // formula1 and is bounds-checked the same way.
        if (condition.operatorType == Aspose.Cells.OperatorType.Between || condition.operatorType == Aspose.Cells.OperatorType.NotBetween)
        {
            pos += length;
            length = System.BitConverter.ToInt16(RecordData, 4);
            if (length < 0 || pos + length > RecordLength || pos + length > RecordData.Length)
            {
                return;
            }

            data = new byte[length + 2];
            System.Array.Copy(System.BitConverter.GetBytes(length), 0, data, 0, 2);
            System.Array.Copy(RecordData, pos, data, 2, length);
            condition.SetFormula2Data(data);
        }

        return;
    }

    /// <summary>
    /// Reads a 9-byte pane record: split X at byte 0, split Y at 2, top row at 4, left column at 6,
    /// and the active pane byte at 8. Returns true when the stored left column is above 16383,
    /// leaving it to the caller to act on that.
    /// </summary>
    private bool ReadPane(BinaryStreamReader reader, Aspose.Cells.PaneCollection panes)
    {
        this.ReadRecordData(reader, 9);
        panes.SetSplitY(System.BitConverter.ToUInt16(RecordData, 2));
        panes.SetSplitX(System.BitConverter.ToUInt16(RecordData, 0));
        panes.SetTopRow(System.BitConverter.ToUInt16(RecordData, 4));
        panes.SetLeftColumn(System.BitConverter.ToUInt16(RecordData, 6));
        panes.SetActivePane(RecordData[8]);
        if (panes.GetLeftColumn() > 16383)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Adds merged areas from a record. The count is at byte 0, followed by 8-byte entries. Each
    /// entry has ushort start and end rows at +0 and +2 and single-byte start and end columns at +4
    /// and +6. It stops early when an entry would pass RecordLength. Example: count 3 with
    /// RecordLength 18 reads the entries at 2 and 10, then stops because 18 + 8 is more than 18.
    /// </summary>
    private void ReadMergedAreas2(BinaryStreamReader reader)
    {
        if ((LoadFilter & Aspose.Cells.LoadDataFilterOptions.MergedArea) == 0)
        {
            SkipRecord(reader);
            return;
        }

        this.ReadRecordData(reader, 2);
        ushort count = System.BitConverter.ToUInt16(RecordData, 0);
        CellAreaCollection areas = ActiveWorkbookHost.MergedAreas;
        int pos = 2;
        for (int index = 0; index < count; index++)
        {
            if (pos + 8 > RecordLength)
            {
                break;
            }

            Aspose.Cells.CellArea area;
            area = default(Aspose.Cells.CellArea);
            area.StartRow = System.BitConverter.ToUInt16(RecordData, pos);
            area.EndRow = System.BitConverter.ToUInt16(RecordData, pos + 2);
            area.StartColumn = RecordData[pos + 4];
            area.EndColumn = RecordData[pos + 6];
            areas.AddArea(area);
            pos += 8;
        }

        return;
    }

    internal static System.IO.MemoryStream FindWorkbookStream(EncryptionContext context)
    {
        // Tries two stream names in turn. Whichever is found is removed from the root storage
        // after it is fetched.
        System.IO.MemoryStream stream = context.GetRootStorage().GetStream(StringTable.GetString(-301338789));
        if (stream == null)
        {
            stream = context.GetRootStorage().GetStream(StringTable.GetString(-301338796));
            context.GetRootStorage().Remove(StringTable.GetString(-301338796));
        }
        else
        {
            context.GetRootStorage().Remove(StringTable.GetString(-301338789));
        }

        if (stream == null)
        {
            // A third stream name is accepted only if its first six bytes match the expected
            // header. The stream is then seeked back six bytes to where reading began. A mismatch
            // returns null.
            stream = context.GetRootStorage().GetStream(StringTable.GetString(-301338811));
            if (stream != null)
            {
                byte[] header = new byte[6];
                stream.Read(header, 0, header.Length);
                if (header[0] == 9 && header[1] == 8 && header[2] == 16 && header[3] == 0 && header[4] == 0 && header[5] == 6)
                {
                    context.GetRootStorage().Remove(StringTable.GetString(-301338811));
                    stream.Seek(-6L, System.IO.SeekOrigin.Current);
                }
                else
                {
                    return null;
                }
            }
        }

        return stream;
    }

    /// <summary>
    /// Loads the main workbook stream, then the companion parts, in a fixed order: OLE objects, the
    /// shared flag, XML maps, then rich values. Finally it makes sure at least one sheet is
    /// visible. With no stream given, it searches the storage and throws an IO CellsException when
    /// nothing is found.
    /// </summary>
    private void LoadWorkbookStreams(EncryptionContext context, System.IO.Stream stream)
    {
        // ReadState is set first because ResolveOleObjects, LoadXmlMap and LoadRichValues read the
        // root storage through it.
        ReadState = context;
        if (stream == null)
        {
            stream = FindWorkbookStream(context);
        }

        if (stream == null)
        {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.IO, StringTable.GetString(-301928071));
        }

        ReadFromStream(stream);
        // Streams longer than 20,000,000 bytes are disposed after reading. Smaller ones only have
        // the local reference dropped.
        if (stream.Length > 20000000L)
        {
            stream.Dispose();
            stream = null;
        }
        else
        {
            stream = null;
        }

        ResolveOleObjects();
        stream = context.GetRootStorage().GetStream(StringTable.GetString(-300958619));
        if (stream != null)
        {
            workbook.Settings.Shared = true;
        }

        LoadXmlMap();
        LoadRichValues();
        // If no sheet is visible, the first sheet is made visible. Example: with three hidden
        // sheets, sheet 0 becomes visible.
        if (workbook.Worksheets.Count != 0)
        {
            int firstVisible = -1;
            for (int index = 0; index < workbook.Worksheets.Count; index++)
            {
                if (workbook.Worksheets[index].IsVisible && firstVisible == -1)
                {
                    firstVisible = index;
                }
            }

            if (firstVisible == -1)
            {
                workbook.Worksheets[0].IsVisible = true;
            }
        }
    }

    /// <summary>
    /// For every sheet with OLE objects, it raises maxOleObjectId to the largest object id seen.
    /// For each embedded object not yet loaded, it pulls data from the storage named by a prefix
    /// plus the hex object id. A missing storage just clears the pending flag. When data is found,
    /// the storage is removed from the root, the object is no longer pending, and the data is
    /// attached either with its storage or as a byte array.
    /// </summary>
    internal void ResolveOleObjects()
    {
        foreach (Aspose.Cells.Worksheet sheet in Worksheets)
        {
            if (sheet.HasOleObjects())
            {
                foreach (Aspose.Cells.Drawing.OleObject oleObject in sheet.oleObjects)
                {
                    if (oleObject.GetObjectId() > Worksheets.maxOleObjectId)
                    {
                        Worksheets.maxOleObjectId = oleObject.GetObjectId();
                    }

                    if (oleObject.IsEmbedded() && !oleObject.IsLoaded())
                    {
                        Aspose.Cells.FileFormatInfo formatInfo;
                        string storageName = StringTable.GetString(-301428415) + NumberFormatter.ToHexString(oleObject.GetObjectId());
                        CompoundStorage storage = ReadState.GetRootStorage().GetStorage(storageName);
                        if (storage == null)
                        {
                            oleObject.SetPending(false);
                        }
                        else
                        {
                            oleObject.SetClassId(storage.GetClassId());
                            System.IO.MemoryStream data = null;
                            // Native storages supply one named stream and mark the object as
                            // native data.
                            if (Aspose.Cells.FileFormatUtil.IsNativeStorage(storage))
                            {
                                data = storage.GetStream(StringTable.GetString(-301418648));
                                oleObject.SetNativeData(true);
                            }
                            else if (Aspose.Cells.FileFormatUtil.IsOfficeStorage(storage))
                            {
                                bool isStreamFormat = false;
                                formatInfo = Aspose.Cells.FileFormatUtil.DetectFormat((string)null, (System.IO.Stream)null, storage, (string)null);
                                oleObject.SetFileFormatType(formatInfo.FileFormatType);
                                // A MapiMessage switches to a named substorage when one exists,
                                // and copies the outer class id onto it so the identity survives.
                                // Because data stays null, the substorage is then serialized as a
                                // whole below.
                                if (oleObject.GetFileFormatType() == Aspose.Cells.FileFormatType.MapiMessage)
                                {
                                    if (storage.GetStorage(StringTable.GetString(-301400135)) != null)
                                    {
                                        System.Guid classId = storage.GetClassId();
                                        storage = storage.GetStorage(StringTable.GetString(-301400135));
                                        storage.SetClassId(classId);
                                    }
                                }
                                else if (storage.GetStream(StringTable.GetString(-301339443)) != null)
                                {
                                    data = storage.GetStream(StringTable.GetString(-301339443));
                                    if (oleObject.GetFileFormatType() == Aspose.Cells.FileFormatType.Unknown)
                                    {
                                        Aspose.Cells.FileFormatType format = Aspose.Cells.FileFormatUtil.DetectFileFormat(data).FileFormatType;
                                        oleObject.SetFileFormatType(format);
                                    }

                                    isStreamFormat = Aspose.Cells.FileFormatUtil.IsNativeFormat(oleObject.GetFileFormatType());
                                }
                                else if (formatInfo.FileFormatType == Aspose.Cells.FileFormatType.Doc)
                                {
                                    oleObject.progId = formatInfo.progId;
                                }

                                // Otherwise the whole storage is written out through a new
                                // EncryptionContext into a fresh MemoryStream, which becomes the
                                // object data.
                                if (!isStreamFormat)
                                {
                                    EncryptionContext embedded = new EncryptionContext(storage);
                                    data = new System.IO.MemoryStream();
                                    embedded.Save(data);
                                }
                            }
                            else
                            {
                                // Other storages supply one named stream, which is also removed
                                // from the storage.
                                data = storage.GetStream(StringTable.GetString(-301418659));
                                storage.Remove(StringTable.GetString(-301418659));
                            }

                            // When no data was found, the object stays pending and its storage is
                            // left in the root.
                            if (data != null)
                            {
                                ReadState.GetRootStorage().Remove(storageName);
                                oleObject.SetPending(false);
                                if (oleObject.KeepsStorage())
                                {
                                    oleObject.SetObjectData(data, storage, true);
                                }
                                else
                                {
                                    oleObject.objectData = data.ToArray();
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Looks for a named stream and removes it from the root storage, then opens it as a zip
    /// archive and loads rich values into a formula map. It then replaces matching formula cells
    /// with their rich values. Any exception stops the work and is discarded, so cells already
    /// converted keep their new values.
    /// </summary>
    private void LoadRichValues()
    {
        System.IO.MemoryStream stream = ReadState.GetRootStorage().GetStream(StringTable.GetString(-301928084));
        if (stream == null)
        {
            return;
        }

        ReadState.GetRootStorage().Remove(StringTable.GetString(-301928084));
        try
        {
            ZipArchive archive = ZipArchive.Open(stream);
            WorkbookLoadContext context = new WorkbookLoadContext(workbook);
            RichValueLoader.Load(archive, context);
            if (context.formulaMap != null && context.formulaMap.Count > 0)
            {
                foreach (Aspose.Cells.Worksheet sheet in workbook.Worksheets)
                {
                    FormatOptions options = new FormatOptions(sheet, CellFlags2.None, true);
                    foreach (FormulaCell formulaCell in sheet.Cells.cellStore.formulaCells)
                    {
                        if (formulaCell != null)
                        {
                            string formula = formulaCell.GetFormula(options, false);
                            // Only formulas with a given prefix are handled. The key is the text
                            // between the first two double quotes found from index 8 onward.
                            // Example: quotes at index 10 and 14 give start 11, end 13 and the
                            // 3-character key at 11–13. Without two quotes the cell is skipped.
                            if (formula.StartsWith(StringTable.GetString(-301928106)))
                            {
                                int start = -1;
                                int end = -1;
                                int index;
                                for (index = 8; index < formula.Length; index++)
                                {
                                    if (formula[index] == '"')
                                    {
                                        if (start == -1)
                                        {
                                            start = index + 1;
                                        }
                                        else if (end == -1)
                                        {
                                            end = index - 1;
                                            break;
                                        }
                                    }
                                }

                                if (start == -1 || end == -1)
                                {
                                    continue;
                                }

                                string key = formula.Substring(start, end - start + 1);
                                Aspose.Cells.CellRichValue richValue = (Aspose.Cells.CellRichValue)context.formulaMap[key];
                                if (richValue != null)
                                {
                                    // Image rich values also set the cell's bit in the sheet's
                                    // richValueCells set, which is created on first use.
                                    if (richValue.GetKind() == RichValueKind.LocalImage || richValue.GetKind() == RichValueKind.WebImage)
                                    {
                                        if (sheet.richValueCells == null)
                                        {
                                            sheet.richValueCells = new BitFlagSet(8);
                                        }

                                        sheet.richValueCells.Set(Aspose.Cells.Cell.GetCellKey(formulaCell.row, (int)formulaCell.column));
                                    }

                                    Aspose.Cells.Cell targetCell = sheet.Cells[formulaCell.row, (int)formulaCell.column];
                                    // The cell is cleared with a null string before the rich value
                                    // is stored.
                                    targetCell.PutValue((string)null);
                                    targetCell.SetValue(ValueKind5.RichValue, richValue, false);
                                }
                            }
                        }
                    }
                }
            }
        }
        catch
        {
        }
    }

    private void LoadXmlMap()
    {
        // Runs only when the load filter includes XML maps and the stream exists and is non-empty.
        // The stream is removed from the root storage before parsing.
        if ((LoadFilter & Aspose.Cells.LoadDataFilterOptions.XmlMap) != 0)
        {
            System.IO.MemoryStream stream = ReadState.GetRootStorage().GetStream(StringTable.GetString(-301428386));
            if (stream != null && stream.Length != 0)
            {
                ReadState.GetRootStorage().Remove(StringTable.GetString(-301428386));
                XmlTokenReader reader = null;
                WorkbookLoadContext context = null;
                try
                {
                    reader = StreamHelper.OpenReader(stream);
                    context = new WorkbookLoadContext(workbook);
                    XmlMapsReader mapsReader = new XmlMapsReader(context, true);
                    mapsReader.ReadXmlMaps(reader);
                    reader.Close();
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }

                    if (context != null)
                    {
                        context.Dispose();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs the patcher's block transformer with the given codec over the main stream, then puts
    /// the stream back at its starting position. It does the same for every entry of a named
    /// substorage and rewinds each to 0. A named extra stream gets the alternate block transformer.
    /// Substorage entries are cast to MemoryStream, so any other stream type there throws.
    /// </summary>
    private void SaveSummaryProperties(System.IO.Stream stream, EncryptionContext context, KeyCodec codec)
    {
        BinaryPatcher patcher = new BinaryPatcher();
        long position = stream.Position;
        patcher.PatchWithBlockTransformer(stream, codec);
        stream.Position = position;
        CompoundStorage storage = context.GetRootStorage().GetStorage(StringTable.GetString(-301927610));
        int index;
        if (storage != null)
        {
            for (index = 0; index < storage.Count; index++)
            {
                System.IO.MemoryStream entry = (System.IO.MemoryStream)storage.GetByIndex(index);
                patcher.PatchWithBlockTransformer(entry, codec);
                entry.Position = 0L;
            }
        }

        System.IO.MemoryStream extra = context.GetRootStorage().GetStream(StringTable.GetString(-300958608));
        if (extra != null)
        {
            patcher.PatchWithAltBlockTransformer(extra, codec);
            extra.Position = 0L;
        }
    }

    /// <summary>
    /// Same flow as SaveSummaryProperties, but uses the encryption transformer for the main stream,
    /// every substorage entry and the extra stream alike. The main stream returns to its original
    /// position, and each other stream is rewound to 0.
    /// </summary>
    private void SaveExtendedProperties(System.IO.Stream stream, EncryptionContext context, WorkbookEncryption encryption)
    {
        BinaryPatcher patcher = new BinaryPatcher();
        long position = stream.Position;
        patcher.PatchWithTransformer(stream, encryption);
        stream.Position = position;
        CompoundStorage storage = context.GetRootStorage().GetStorage(StringTable.GetString(-301927610));
        int index;
        if (storage != null)
        {
            for (index = 0; index < storage.Count; index++)
            {
                System.IO.MemoryStream entry = (System.IO.MemoryStream)storage.GetByIndex(index);
                patcher.PatchWithTransformer(entry, encryption);
                entry.Position = 0L;
            }
        }

        System.IO.MemoryStream extra = context.GetRootStorage().GetStream(StringTable.GetString(-300958608));
        if (extra != null)
        {
            patcher.PatchWithTransformer(extra, encryption);
            extra.Position = 0L;
        }
    }

    /// <summary>
    /// Patches the main stream and the substorage entries by offsets, following the same position
    /// rules as the methods above. A separate named stream, if present, is read into
    /// EmbeddedStreamStore and then removed from the root storage.
    /// </summary>
    private void SaveCustomProperties(System.IO.Stream stream, EncryptionContext context, CustomOptions options)
    {
        BinaryPatcher patcher = new BinaryPatcher();
        long position = stream.Position;
        patcher.PatchWithOffsets(stream, options);
        stream.Position = position;
        CompoundStorage storage = context.GetRootStorage().GetStorage(StringTable.GetString(-301927610));
        int index;
        if (storage != null)
        {
            for (index = 0; index < storage.Count; index++)
            {
                System.IO.MemoryStream entry = (System.IO.MemoryStream)storage.GetByIndex(index);
                patcher.PatchWithOffsets(entry, options);
                entry.Position = 0L;
            }
        }

        System.IO.MemoryStream extra = context.GetRootStorage().GetStream(StringTable.GetString(-301427009));
        if (extra != null)
        {
            EmbeddedStreamStore.ReadEntries(extra, context, options);
            context.GetRootStorage().Remove(StringTable.GetString(-301427009));
        }
    }

    /// <summary>
    /// Loads a workbook from a compound storage. It records digital signatures first, then loads
    /// the named stream and the parts around it. Next it attaches any VBA storage, then document
    /// properties.
    /// </summary>
    internal void LoadPart(EncryptionContext context, string streamName)
    {
        if (DigitalSignatureLoader.HasSignatures(context))
        {
            workbook.Settings.hasSignatures = true;
            workbook.signatureLoader = new DigitalSignatureLoader(context);
        }

        // The named stream is removed from the root storage after being fetched. If it is absent,
        // the null stream makes LoadWorkbookStreams search for one.
        System.IO.Stream stream = context.GetRootStorage().GetStream(streamName);
        context.GetRootStorage().Remove(streamName);
        ReadState = context;
        this.LoadWorkbookStreams(context, stream);
        CompoundStorage vbaStorage = context.GetRootStorage().GetStorage(StringTable.GetString(-301950039));
        if (vbaStorage != null)
        {
            // The VBA storage becomes a VbaProject only when the worksheets allow one, but it is
            // removed from the root in both cases.
            if (Worksheets.CanAddVbaProject())
            {
                Worksheets.SetVbaProject(new Aspose.Cells.Vba.VbaProject(workbook, vbaStorage, (string)null));
            }

            context.GetRootStorage().Remove(StringTable.GetString(-301950039));
        }

        if ((LoadFilter & Aspose.Cells.LoadDataFilterOptions.DocumentProperties) != 0)
        {
            // Document properties are applied only when the filter includes them. Any failure
            // there is swallowed, so the workbook still loads.
            try
            {
                ApplyDocumentProperties(ReadState, Worksheets);
            }
            catch
            {
            }
        }
    }
}
