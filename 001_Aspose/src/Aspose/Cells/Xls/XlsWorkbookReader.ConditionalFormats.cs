/*
 * Reads the conditional-formatting, pane and merged-cell records of a binary worksheet stream, and
 * handles the compound-file side of loading: the workbook stream, embedded OLE data, XML maps, VBA
 * storage and document properties. ReadCondFmt builds one FormatConditionCollection per CONDFMT
 * record and notes its index in Cf12Table. ReadCFEx later uses Cf12Table to find that collection
 * again and passes the template bytes to SetCondFmtTemplate, which uses ReadCFVO, ReadCFVOValue
 * and ReadCFColor. These readers share the recordData buffer filled by ReadRecordData, and they
 * pass a byte offset in and get the advanced offset back. Read is the entry point: it checks for a
 * signature, takes the workbook stream and calls ReadWorkbookData, which parses the stream before
 * it extracts OLE objects and XML maps. Read then attaches the VBA project and loads the document
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Conversion;
using Aspose.Cells.DigitalSignatures;
using Aspose.Cells.Drawing;
using Aspose.Cells.Encryption;
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Properties;
using Aspose.Cells.Rendering;
using Aspose.Cells.Vba;
using Aspose.Cells.Xls.Ptg;
using Aspose.Cells.Xml;


namespace Aspose.Cells.Xls
{
    internal partial class XlsWorkbookReader : CellsDataImportBinary
    {
        #region conditional formatting methods
        /// <summary>
        /// Sets the condition's type from templateId and reads that template's parameters, which
        /// start one byte after offset0. When isCF12 is true it then reads a block chosen by ct
        /// that starts 17 bytes after offset0. ct 3 reads a colour scale, 4 a data bar, 5 a
        /// top/bottom rule and 6 an icon set; any other ct value reads nothing more. Template ids
        /// that are not listed, such as 6 or 13, leave the type as it was but still take part in
        /// the CF12 step.
        /// </summary>
        void SetCondFmtTemplate(FormatCondition fmtCond, int templateId, int offset0, bool isCF12, int ct)
        {
            int offset = offset0;

            // The byte at offset0 is not used here, so the template parameters are read from
            // offset0 + 1.
            offset++;//skip condition type


            switch (templateId)
            {
                case 0:
                    // Template 0 keeps an Expression type that an earlier record set, and turns
                    // any other type into CellValue.
                    if (!fmtCond._type.Equals(FormatConditionType.Expression))
                    {
                        fmtCond._type = FormatConditionType.CellValue;
                    }
                    break;
                case 1:
                    fmtCond._type = FormatConditionType.Expression;
                    break;
                case 2:
                    fmtCond._type = FormatConditionType.ColorScale;
                    ColorScale colorScale = new ColorScale(fmtCond);
                    fmtCond.SetInternalColorScale(colorScale);
                    break;
                case 3:
                    fmtCond._type = FormatConditionType.DataBar;
                    DataBar dataBar = new DataBar(fmtCond);
                    fmtCond.SetInternalDataBar(dataBar);
                    break;
                case 4:
                    fmtCond._type = FormatConditionType.IconSet;
                    IconSet iconSet = new IconSet(fmtCond);
                    fmtCond.SetInternalIconSet(iconSet);
                    break;
                case 5:
                    fmtCond._type = FormatConditionType.Top10;
                    Top10 top10 = new Top10();
                    fmtCond.SetInternalTop10(top10);
                    // Bit 0 clear means a bottom rule and bit 1 set means a percent rule. For
                    // example, a flag byte of 0x03 gives top and percent, with the rank read as a
                    // ushort from the next two bytes.
                    top10.IsBottom = ((recordData[offset] & 1) == 0);
                    top10.IsPercent = ((recordData[offset] & 2) != 0);
                    top10.Rank = BitConverter.ToUInt16(recordData, offset + 1);
                    break;
                case 7:
                    fmtCond._type = FormatConditionType.UniqueValues;
                    break;
                case 8:
                    // The text template applies only when a first formula exists and
                    // GetTextOfFormatCondition can get a string from it; otherwise the type stays
                    // unchanged. The byte at offset picks contains, not-contains, begins-with or
                    // ends-with. A value other than 0 to 3 keeps the old type, but Text is still
                    // set.
                    if (fmtCond.BinaryFormula1 != null)
                    {
                        GetTextOfFormatCondition gettext = new GetTextOfFormatCondition();
                        string value = gettext.Process(fmtCond.BinaryFormula1);
                        if (value != null)
                        {
                            switch (recordData[offset])
                            {
                                case 0:
                                    fmtCond._type = FormatConditionType.ContainsText;
                                    break;
                                case 1:
                                    fmtCond._type = FormatConditionType.NotContainsText;
                                    break;
                                case 2:
                                    fmtCond._type = FormatConditionType.BeginsWith;
                                    break;
                                case 3:
                                    fmtCond._type = FormatConditionType.EndsWith;
                                    break;
                            }
                            fmtCond.Text = value;
                        }
                    }
                    break;
                case 9:
                    fmtCond._type = FormatConditionType.ContainsBlanks;
                    break;
                case 10:
                    fmtCond._type = FormatConditionType.NotContainsBlanks;
                    break;
                case 11:
                    fmtCond._type = FormatConditionType.ContainsErrors;
                    break;
                case 12:
                    fmtCond._type = FormatConditionType.NotContainsErrors;
                    break;
                case 15:
                    fmtCond._type = FormatConditionType.TimePeriod;
                    fmtCond.TimePeriod = TimePeriodType.Today;
                    break;
                case 16:
                    fmtCond._type = FormatConditionType.TimePeriod;
                    fmtCond.TimePeriod = TimePeriodType.Tomorrow;
                    break;
                case 17:
                    fmtCond._type = FormatConditionType.TimePeriod;
                    fmtCond.TimePeriod = TimePeriodType.Yesterday;
                    break;
                case 18:
                    fmtCond._type = FormatConditionType.TimePeriod;
                    fmtCond.TimePeriod = TimePeriodType.Last7Days;
                    break;
                case 19:
                    fmtCond._type = FormatConditionType.TimePeriod;
                    fmtCond.TimePeriod = TimePeriodType.LastMonth;
                    break;
                case 20:
                    fmtCond._type = FormatConditionType.TimePeriod;
                    fmtCond.TimePeriod = TimePeriodType.NextMonth;
                    break;
                case 21:
                    fmtCond._type = FormatConditionType.TimePeriod;
                    fmtCond.TimePeriod = TimePeriodType.ThisWeek;
                    break;
                case 22:
                    fmtCond._type = FormatConditionType.TimePeriod;
                    fmtCond.TimePeriod = TimePeriodType.NextWeek;
                    break;
                case 23:
                    fmtCond._type = FormatConditionType.TimePeriod;
                    fmtCond.TimePeriod = TimePeriodType.LastWeek;
                    break;
                case 24:
                    fmtCond._type = FormatConditionType.TimePeriod;
                    fmtCond.TimePeriod = TimePeriodType.ThisMonth;
                    break;
                case 25:
                    fmtCond._type = FormatConditionType.AboveAverage;
                    // Templates 25, 26, 29 and 30 differ only in the above/below and
                    // equal-to-average flags. StdDev is the ushort at offset itself, with no flag
                    // byte before it.
                    fmtCond.AboveAverage.IsAboveAverage = true;
                    fmtCond.AboveAverage.IsEqualAverage = false;
                    fmtCond.AboveAverage.StdDev = BitConverter.ToUInt16(recordData, offset);
                    break;
                case 26:
                    fmtCond._type = FormatConditionType.AboveAverage;
                    fmtCond.AboveAverage.IsAboveAverage = false;
                    fmtCond.AboveAverage.IsEqualAverage = false;
                    fmtCond.AboveAverage.StdDev = BitConverter.ToUInt16(recordData, offset);
                    break;
                case 27:
                    fmtCond._type = FormatConditionType.DuplicateValues;
                    break;
                case 29:
                    fmtCond._type = FormatConditionType.AboveAverage;
                    fmtCond.AboveAverage.IsAboveAverage = true;
                    fmtCond.AboveAverage.IsEqualAverage = true;
                    fmtCond.AboveAverage.StdDev = BitConverter.ToUInt16(recordData, offset);
                    break;
                case 30:
                    fmtCond._type = FormatConditionType.AboveAverage;
                    fmtCond.AboveAverage.IsAboveAverage = false;
                    fmtCond.AboveAverage.IsEqualAverage = true;
                    fmtCond.AboveAverage.StdDev = BitConverter.ToUInt16(recordData, offset);
                    break;
            }

            // The template parameter area is a fixed 16 bytes, so the CF12-specific data begins
            // right after it, whatever the template read.
            offset += 16;
            if (isCF12)
            {
                switch (ct)
                {
                    case 3://color scale
                        ColorScale colorScale = null;
                        // Reuses the ColorScale that template 2 may already have created, so that
                        // settings already read are kept.
                        if (!fmtCond.Type.Equals(FormatConditionType.ColorScale))
                        {
                            fmtCond._type = FormatConditionType.ColorScale;
                            colorScale = new ColorScale(fmtCond);
                            fmtCond.SetInternalColorScale(colorScale);
                        }
                        else
                        {
                            colorScale = fmtCond.ColorScale;
                        }

                        // The number of colour points is the byte at offset + 3, and the points
                        // begin after a 6-byte header.
                        int nConditions = recordData[offset + 3];
                        offset += 6;

                        //Min,Mid,Max Cfvo
                        for (int i = 0; i < nConditions; i++)
                        {
                            ConditionalFormattingValue v = new ConditionalFormattingValue(fmtCond);
                            offset = ReadCFVO(offset, v);
                            // Point 0 is always the minimum and point 2 always the maximum. Point
                            // 1 is the maximum when there are two points and the midpoint when
                            // there are three. For example, nConditions = 2 fills min and max and
                            // leaves mid unset, while any point after index 2 overwrites mid.
                            if (i == 0)
                            {
                                colorScale._minCfvo = v;
                            }
                            else if (i == 2)
                            {
                                colorScale._maxCfvo = v;
                            }
                            else
                            {
                                if (nConditions == 2)
                                {
                                    colorScale._maxCfvo = v;
                                }
                                else
                                {
                                    colorScale._midCfvo = v;
                                }
                            }
                            // Every threshold is followed by 8 more bytes that are skipped after
                            // ReadCFVO returns.
                            offset += 8;
                        }

                        //color
                        for (int j = 0; j < nConditions; j++)
                        {
                            // Each colour entry is 8 skipped bytes followed by a 16-byte colour
                            // structure, and the colours are assigned with the same min/mid/max
                            // rule as the thresholds.
                            offset += 8;
                            InternalColor colorInfo = ReadCFColor(recordData, offset);
                            offset += 16;
                            if (j == 0)
                            {
                                colorScale._minColorInfo = colorInfo;
                            }
                            else if (j == 2)
                            {
                                colorScale._maxColorInfo = colorInfo;
                            }
                            else
                            {
                                if (nConditions == 2)
                                {
                                    colorScale._maxColorInfo = colorInfo;
                                }
                                else
                                {
                                    colorScale._midColorInfo = colorInfo;
                                }
                            }
                        }
                        break;
                    case 4://data bar
                        DataBar dataBar = null;
                        // Reuses a DataBar created by template 3, and otherwise creates one and
                        // switches the type to DataBar.
                        if (!fmtCond.Type.Equals(FormatConditionType.DataBar))
                        {
                            fmtCond._type = FormatConditionType.DataBar;
                            dataBar = new DataBar(fmtCond);
                            fmtCond.SetInternalDataBar(dataBar);
                        }
                        else
                            dataBar = fmtCond.DataBar;

                        offset += 3;
                        // Bit 1 of the flag byte set hides the cell value; clear shows it.
                        dataBar.ShowValue = ((recordData[offset] & 2) == 0);
                        offset++;
                        // The minimum and maximum bar lengths are single bytes, so each lies in
                        // the range 0 to 255.
                        dataBar.MinLength = recordData[offset];
                        dataBar.MaxLength = recordData[offset + 1];
                        offset += 2;
                        dataBar.ColorInfo = ReadCFColor(recordData, offset);
                        offset += 16;
                        ConditionalFormattingValue minCfvo = new ConditionalFormattingValue(fmtCond);
                        // The minimum threshold comes before the maximum in the stream, and each
                        // ReadCFVO call returns the offset where the next one starts.
                        offset = ReadCFVO(offset, minCfvo);
                        ConditionalFormattingValue maxCfvo = new ConditionalFormattingValue(fmtCond);
                        offset = ReadCFVO(offset, maxCfvo);

                        dataBar.SetMaxCFVO(maxCfvo);
                        dataBar.SetMinCFVO(minCfvo);

                        break;
                    case 5://top
                        if (!fmtCond.Type.Equals(FormatConditionType.Top10))
                        {
                            fmtCond._type = FormatConditionType.Top10;
                            Top10 top10 = new Top10();
                            fmtCond.SetInternalTop10(top10);
                        }
                        // Skips three bytes to reach the flag byte, which uses the same bit layout
                        // as template 5: bit 0 clear is bottom and bit 1 set is percent. The rank
                        // is the ushort that follows.
                        offset += 2;
                        offset++;
                        fmtCond.Top10.IsBottom = ((recordData[offset] & 1) == 0);
                        fmtCond.Top10.IsPercent = ((recordData[offset] & 2) != 0);
                        offset++;
                        fmtCond.Top10.Rank = BitConverter.ToUInt16(recordData, offset);
                        offset += 2;
                        break;
                    case 6://icon set
                        if (!fmtCond.Type.Equals(FormatConditionType.IconSet))
                        {
                            fmtCond._type = FormatConditionType.IconSet;
                            IconSet iconSet = new IconSet(fmtCond);
                            fmtCond.SetInternalIconSet(iconSet);
                        }
                        offset += 3;
                        // The icon count byte gives the number of threshold entries, the next byte
                        // is mapped to an icon set type by EnumHelper, and the byte after that
                        // holds the flags.
                        int icons = recordData[offset];
                        offset++;
                        fmtCond.IconSet.SetInternalType(EnumHelper.ToIconSetType(recordData[offset]));
                        offset++;
                        // Bit 0 clear shows the value and bit 2 set reverses the icon order.
                        fmtCond.IconSet.ShowValue = (((recordData[offset] & 1) == 0));
                        fmtCond.IconSet._reverse = ((recordData[offset] & 4) != 0);
                        offset++;
                        // Each icon threshold is a CFVO, then a byte where 1 marks a
                        // greater-or-equal comparison, then four more bytes. The offset therefore
                        // moves five bytes past the end of the CFVO.
                        for (int i = 0; i < icons; i++)
                        {
                            ConditionalFormattingValue cfvo = new ConditionalFormattingValue(fmtCond);
                            fmtCond.IconSet.Cfvos.Add(cfvo);
                            offset = ReadCFVO(offset, cfvo);
                            cfvo.IsGTE = recordData[offset] == 1;
                            offset += 5;

                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Decodes a 16-byte colour: the type is in byte 0, the value is an Int32 at +4 and the
        /// tint is a double at +8. For RGB, bytes +4, +5 and +6 are red, green and blue and +7 is
        /// alpha. For example, 0x10 0x20 0x30 0xFF becomes opaque RGB(16, 32, 48). Type 4 returns
        /// before the tint is read. Automatic and unknown types set no inner colour but still read
        /// the tint.
        /// </summary>
        private InternalColor ReadCFColor(byte[] data, int offset)
        {
            InternalColor color = new InternalColor(false);
            ColorType colorType = ColorType.Automatic;
            switch (data[offset])
            {
                case 0 /*Automatic*/:
                    colorType = ColorType.Automatic;
                    break;
                case 1 /*TC_INDEXED*/:
                    colorType = ColorType.IndexedColor;
                    color.SetInnerColor(colorType, BitConverter.ToInt32(data, offset + 4));
                    break;
                case 2 /*TC_RGB*/:
                    colorType = ColorType.RGB;
                    color.SetInnerColor(ColorType.RGB, System.Drawing.Color.FromArgb(recordData[offset + 7], recordData[offset + 4], recordData[offset + 5], recordData[offset + 6]).ToArgb());
                    break;
                case 3 /*TC_THEMED*/:
                    colorType = ColorType.Theme;
                    color.SetInnerColor(colorType, BitConverter.ToInt32(data, offset + 4));
                    break;
                case 4 /*TC_NOTSET*/:
                    return color;
            }
            color.Tint = BitConverter.ToDouble(data, offset + 8);
            return color;
        }

        /// <summary>
        /// Reads one threshold value and returns the offset just past it. Min and Max use three
        /// bytes: the type byte and two more. Number, Percent, Percentile and Formula hand the
        /// bytes after the type byte to ReadCFVOValue. Any other type byte, such as 6, consumes
        /// nothing and returns offset0 unchanged.
        /// </summary>
        private int ReadCFVO(int offset0, ConditionalFormattingValue cfvo)
        {
            int offset = offset0;
            switch (recordData[offset])
            {
                case 1:
                    cfvo.Type = FormatConditionValueType.Number;
                    return ReadCFVOValue(offset + 1, cfvo);
                case 2:
                    cfvo.Type = FormatConditionValueType.Min;
                    return offset + 3;
                case 3:
                    cfvo.Type = FormatConditionValueType.Max;
                    return offset + 3;
                case 4:
                    cfvo.Type = FormatConditionValueType.Percent;
                    return ReadCFVOValue(offset + 1, cfvo);
                case 5:
                    cfvo.Type = FormatConditionValueType.Percentile;
                    return ReadCFVOValue(offset + 1, cfvo);
                case 7:
                    cfvo.Type = FormatConditionValueType.Formula;
                    return ReadCFVOValue(offset + 1, cfvo);
                default:
                    return offset;
            }
        }

        /// <summary>
        /// A non-zero ushort size means a formula follows. Its bytes are copied together with the
        /// 2-byte size prefix, so size 5 stores 7 bytes and returns offset + 7. Size 0 means a
        /// double follows the prefix, and the method returns offset + 10.
        /// </summary>
        private int ReadCFVOValue(int offset, ConditionalFormattingValue cfvo)
        {
            ushort size = BitConverter.ToUInt16(recordData, offset);
            if (size != 0)
            {
                byte[] formula = new byte[BitConverter.ToUInt16(recordData, offset) + 2];
                Array.Copy(recordData, offset, formula, 0, formula.Length);

                cfvo.BinaryFormula = formula;
                return offset + formula.Length;
            }
            else
            {
                cfvo.SetDoubleValue(BitConverter.ToDouble(recordData, offset + 2));
                return offset + 10;
            }
        }




        /// <summary>
        /// Reads a CF12-extension record that adds details to a condition from an earlier CONDFMT,
        /// or adds a new one. If loading of conditional formats is turned off, the record is
        /// skipped. The ushort at byte 16 is the key that ReadCondFmt stored in Cf12Table.
        /// </summary>
        void ReadCFEx(DataInStream stream)
        {
            if ((this.loadFilterOptions & LoadDataFilterOptions.ConditionalFormatting) == 0)
            {
                this.SkipRecord(stream);
                return;
            }

            ReadRecordData(stream, 2);
            int index = BitConverter.ToUInt16(recordData, 16);

            // No CONDFMT was recorded under this key, so the record is dropped once its data has
            // been read.
            if (Cf12Table[index] == null)
            {
                return;
            }

            // Cf12Table holds the position of the matching collection in
            // sheet.m_ConditionalFormattings.
            index = (int)Cf12Table[index];
            FormatConditionCollection fcc = sheet.m_ConditionalFormattings[index];

            // Layout of this branch: byte 18 holds the condition index, 20 the operator, 21 the
            // template, 22 the priority as a ushort, 24 the flags with bit 1 for StopIfTrue, and
            // 25 a byte that, when non-zero, means a differential format starts at 26. An index
            // outside the collection makes the whole record do nothing.
            if (recordData[12] == 0) //CFRuleRef, this is the first CF12 record in the sequence
            {
                int offset = 18;
                int fmtCondIndex = BitConverter.ToUInt16(recordData, offset);
                if (((fmtCondIndex >= 0)) && (fmtCondIndex < fcc.Count))
                {
                    offset += 2;
                    FormatCondition fmtCond = fcc[fmtCondIndex];
                    fmtCond._operator = EnumHelper.ToCF12OperatorType(recordData[offset]);
                    offset++;
                    int templateId = recordData[offset];
                    offset++;
                    fmtCond.m_priority = BitConverter.ToUInt16(recordData, offset);
                    // Keeps the workbook-level MaxPriority above every priority read. For example,
                    // reading priority 7 while MaxPriority is 5 raises it to 8, so conditions
                    // added later by ReadCondFmt do not reuse it.
                    if (fmtCond.m_priority >= fcc._u_cfs.MaxPriority)
                    {
                        fcc._u_cfs.MaxPriority = fmtCond.m_priority + 1;
                    }
                    offset += 2;
                    fmtCond.StopIfTrue = ((recordData[offset] & 2) != 0);
                    // Either way the offset moves two bytes. ReadDxf12 then returns the offset
                    // after the format, and the template parameters start there.
                    if (recordData[offset + 1] != 0)
                    {
                        offset += 2;
                        offset = ReadDxf12(offset, fmtCond.Style);
                    }
                    else
                    {
                        offset += 2;
                    }
                    SetCondFmtTemplate(fmtCond, templateId, offset, false, 0);
                }
            }
            else //CFRuleName
            {
                // Looks ahead at the next record id, which is kept in the shared id field. A CF12
                // record is read into a new condition and appended to the collection. Any other id
                // is rewound by two bytes so that the main record loop reads it.
                id = stream.ReadUShort(tempData);
                if (id != 0x087A)// CF12
                {
                    stream.SeekFromCurrent(-2);
                }
                else
                {
                    var fmtCond = new FormatCondition(fcc);
                    ReadCF12(stream, fmtCond);
                    fcc.AddCondition(fmtCond);
                }
            }
        }

        /// <summary>
        /// Reads a CONDFMT record and every CONDFMT and CF record that directly follows it, and
        /// stops at the first other record. Each CONDFMT opens a new collection, and each CF is
        /// added to the most recently opened one. The Cf12Table key is the ushort at byte 2 shifted
        /// right by one bit, so a stored value of 6 becomes key 3.
        /// </summary>
        private void ReadCondFmt(DataInStream stream)
        {
            if ((this.loadFilterOptions & LoadDataFilterOptions.ConditionalFormatting) == 0)
            {
                this.SkipRecord(stream);
                return;
            }

            ReadRecordData(stream, 2);
            //create Formatting Condition Collection
            ConditionalFormattingCollection fcs = sheet.InitConditionalFormattings();
            int index = fcs.Add();
            FormatConditionCollection fc = fcs[index];
            fc.Read(recordData, this.length);
            Cf12Table[BitConverter.ToUInt16(recordData, 2) >> 1] = index;
            while (true)
            {
                id = stream.ReadUShort(tempData);
                switch (id)
                {
                    case 0x01B0://CONDFMT
                        ReadRecordData(stream, 0);
                        index = fcs.Add();
                        fc = fcs[index];
                        fc.Read(recordData, this.length);
                        Cf12Table[BitConverter.ToUInt16(recordData, 2) >> 1] = index;
                        break;
                    case 0x01B1://CF
                        ReadRecordData(stream, 0);
                        //read cf
                        FormatCondition fcd = new FormatCondition(fc);
                        ReadFormatCondition(fcd);
                        // CF conditions get consecutive priorities from the shared counter, and
                        // StopIfTrue is always set for them.
                        fcd.m_priority = fcs.MaxPriority;
                        fcs.MaxPriority++;
                        fcd.StopIfTrue = true;
                        fc.AddCondition(fcd);
                        break;
                    default:
                        // Rewinds over the id just read so that the caller sees the record that
                        // ended the sequence.
                        stream.SeekFromCurrent(-2);
                        return;
                }
            }
        }

        /// <summary>
        /// Fills a condition from a CF record. Byte 0 is the type, byte 1 the operator, the Int16
        /// at 2 the length of the first formula and the Int16 at 4 the length of the second. The
        /// differential format begins at byte 6. A type byte above 2 or an operator byte above 8
        /// leaves that property unchanged.
        /// </summary>
        internal void ReadFormatCondition(FormatCondition fc)
        {
            switch (recordData[0])
            {
                case 0:
                case 1:
                    fc.Type = FormatConditionType.CellValue;
                    break;
                case 2:
                    fc.Type = FormatConditionType.Expression;
                    break;
                default:
                    break;
            }
            switch (recordData[1])
            {
                case 0:
                    fc._operator = OperatorType.None;
                    break;
                case 1:
                    fc._operator = OperatorType.Between;
                    break;
                case 2:
                    fc._operator = OperatorType.NotBetween;
                    break;
                case 3:
                    fc._operator = OperatorType.Equal;
                    break;
                case 4:
                    fc._operator = OperatorType.NotEqual;
                    break;
                case 5:
                    fc._operator = OperatorType.GreaterThan;
                    break;
                case 6:
                    fc._operator = OperatorType.LessThan;
                    break;
                case 7:
                    fc._operator = OperatorType.GreaterOrEqual;
                    break;
                case 8:
                    fc._operator = OperatorType.LessOrEqual;
                    break;
            }
            int offset = 6;
            // The length is read as a signed Int16, so a stored value above 32767 comes out
            // negative and is rejected by the check below.
            int length = BitConverter.ToInt16(recordData, 2);
            offset = ReadDXFN(recordData, offset, fc.Style, this.length);
            // Throws when the first formula would run past the end of the record, or when ReadDXFN
            // returned a negative offset.
            if (length < 0 || offset < 0 || length > this.length - offset)
            {
                throw new CellsException(ExceptionType.IO, "Corrupted file");
            }
            // The formula is stored as a 2-byte length followed by the token bytes, the same
            // layout ReadCFVOValue keeps for threshold formulas. Only the first two bytes of the
            // 4-byte GetBytes result are copied.
            byte[] formula = new byte[length + 2];
            Array.Copy(BitConverter.GetBytes(length), 0, formula, 0, 2);
            Array.Copy(recordData, offset, formula, 2, length);
            fc.BinaryFormula1 = formula;
            if (fc._operator == OperatorType.Between || fc._operator == OperatorType.NotBetween)
            {
                // The second formula is read only for Between and NotBetween, and it starts
                // directly after the first formula's bytes.
                offset += length;
                length = BitConverter.ToInt16(recordData, 4);
                if (length < 0 || length > this.length - offset)
                {
                    throw new CellsException(ExceptionType.IO, "Corrupted file");
                }
                formula = new byte[length + 2];
                Array.Copy(BitConverter.GetBytes(length), 0, formula, 0, 2);
                Array.Copy(recordData, offset, formula, 2, length);
                fc.BinaryFormula2 = formula;
            }
        }
        #endregion

        /// <summary>
        /// The record stores the frozen column count at byte 0, the frozen row count at byte 2, the
        /// top row at 4, the left column at 6 and the active pane at 8. It returns true only when
        /// the stored column exceeds 16383, and the caller decides what follows from that.
        /// </summary>
        bool ReadPaneRecord(DataInStream stream, PaneCollection pane)
        {
            ReadRecordData(stream, 9);

            pane.FreezeRows = BitConverter.ToUInt16(recordData, 2);
            pane.FreezedColumns = BitConverter.ToUInt16(recordData, 0);
            pane.Row = BitConverter.ToUInt16(recordData, 4);
            pane.Column = BitConverter.ToUInt16(recordData, 6);
            pane.ActivePane = recordData[8];
            if (pane.Column > 16383)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Reads the merged-cell list into mergeAreaList. After a ushort count, each 8-byte entry
        /// holds the start and end row as ushorts at 0 and 2 and the start and end column as single
        /// bytes at 4 and 6. For example, a count of 3 in an 18-byte record adds the entries at 2
        /// and 10 and stops at 18, because 18 + 8 exceeds the length.
        /// </summary>
        void ReadMergeCellsRecord(DataInStream stream)
        {
            if ((this.loadFilterOptions & LoadDataFilterOptions.MergedArea) == 0)
            {
                this.SkipRecord(stream);
                return;
            }

            ReadRecordData(stream, 2);
            ushort count = BitConverter.ToUInt16(recordData, 0);
            var mergeareas = cells.mergeAreaList;
            int offset = 2;
            for (int i = 0; i < count; i++)
            {
                if (offset + 8 > length)
                {
                    return;
                }
                CellArea ca = new CellArea();
                ca.StartRow = BitConverter.ToUInt16(recordData, offset);
                ca.EndRow = BitConverter.ToUInt16(recordData, offset + 2);
                ca.StartColumn = recordData[offset + 4];
                ca.EndColumn = recordData[offset + 6];
                mergeareas.Add(ca);
                offset += 8;
            }
        }

        /// <summary>
        /// Finds the BIFF workbook stream under the name Workbook, then WORKBOOK, then Book, and
        /// removes the entry it uses from the root storage. A Book stream is accepted only if its
        /// first six bytes match the fixed signature. It is then rewound to where it started.
        /// Otherwise null is returned and Book stays in place.
        /// </summary>
        internal static MemoryStream GetWorkbookStream(Aspose.Ss.FileSystem fs)
        {
            MemoryStream ms = fs.Root.GetStream("Workbook");
            if (ms == null)
            {
                ms = fs.Root.GetStream("WORKBOOK");
                fs.Root.Remove("WORKBOOK");
            }
            else fs.Root.Remove("Workbook");
            if (ms == null)
            {
                ms = fs.Root.GetStream("Book");
                if (ms != null)
                {
                    byte[] book = new byte[6];
                    ms.Read(book, 0, book.Length);
                    if (book[0] == 0x09 && book[1] == 0x08
                        && book[2] == 0x10 && book[3] == 0x00
                        && book[4] == 0x00 && book[5] == 0x06)
                    {
                        fs.Root.Remove("Book");
                        ms.Seek(-6, SeekOrigin.Current);
                    }
                    else return null;
                }
            }
            return ms;
        }

        /// <summary>
        /// Parses the given stream, or finds one with GetWorkbookStream, and treats a missing
        /// stream as corruption. CompoundFile is set first because InitOleObjects and ReadXmlMap
        /// read storages from it after the stream has been parsed. A stream longer than 20,000,000
        /// bytes is disposed; otherwise only the local reference is dropped.
        /// </summary>
        void ReadWorkbookData(Ss.FileSystem fs, Stream ms)
        {
            CompoundFile = fs;

            if (ms == null)
            {
                ms = XlsWorkbookReader.GetWorkbookStream(fs);
            }

            if (ms == null)
            {
                throw new CellsException(ExceptionType.IO, "Corrupted file");
            }
            ReadWorkbookStream(ms);

            if (ms.Length >  20000000)
            {
                ms.Dispose();
                ms = null;
            }else ms = null;

            this.InitOleObjects();
            ms = fs.Root.GetStream("User Names");
            // If a User Names stream is present, the workbook is marked as shared.
            if (ms != null)
            {
                this.workbook.Settings.Shared = true;
            }
            this.ReadXmlMap();
        }

        /// <summary>
        /// Raises sheets.MaxOleId to the largest OLE id in any sheet, and does so before any object
        /// is skipped. Only objects that are marked as extracted and are not linked to a file get
        /// their data from the storage named MBD plus the id formatted by IntToStrX8. If that
        /// storage is missing, IsReading is cleared and the object is skipped.
        /// </summary>
        internal void InitOleObjects()
        {
            for (int i = 0; i < sheets.Count; i++)
            {
                if (this.sheets[i].HasOleObjects)
                {
                    foreach (OleObject ole in this.sheets[i].m_OleObjects)
                    {
                        if (ole.ID > this.sheets.MaxOleId)
                        {
                            this.sheets.MaxOleId = ole.ID;
                        }
                        if (!ole.IsExctracted)
                        {
                            continue;
                        }

                        //If OLE object is linked to file, do not get object data from Compound File.
                        if (ole.IsLinkedFile)
                        {
                            continue;
                        }
                        //MBD00000002
                        string fname = "MBD" + PalFormatter.IntToStrX8(ole.ID);

                        Ss.MemoryStorage storage = CompoundFile.Root.GetStorage(fname);

                        if (storage == null)
                        {
                            ole.IsReading = false;
                            continue;
                        }

                        ole.Clsid = storage.Clsid;

                        MemoryStream strm = null;



                        //Is ole native object?
                        if (FileFormatUtil.IsNativeOleFile(storage))
                        {
                            // A native OLE object keeps only its Ole10Native stream, which is
                            // parsed later by SetOle10NativeContent.
                            strm = storage.GetStream("\u0001Ole10Native");
                            ole.IsNative = true;
                        }

                        //Is xl object?
                        else if (FileFormatUtil.IsCompundFile(storage))
                        {
                            bool isex = false;
                            FileFormatInfo ffInfo = FileFormatUtil.GetFileType(null, null, storage, null);
                            ole.InnerFileFormatType = ffInfo.FileFormatType;

                            // For a MAPI message the inner MAPIMessage sub-storage is used, and it
                            // takes the outer storage's Clsid. That sub-storage is then saved as a
                            // compound file below.
                            if (ole.InnerFileFormatType == FileFormatType.MapiMessage)
                            {
                                if (storage.GetStorage("MAPIMessage") != null)
                                {
                                    Guid clsid = storage.Clsid;
                                    storage = storage.GetStorage("MAPIMessage");
                                    storage.Clsid = clsid;
                                }
                            }
                            else if (storage.GetStream("Package") != null)
                            {
                                strm = storage.GetStream("Package");
                                if (ole.InnerFileFormatType == FileFormatType.Unknown)
                                {
                                    FileFormatType fileType;
                                    fileType = FileFormatUtil.DetectFileFormat(strm).FileFormatType;
                                    ole.InnerFileFormatType = fileType;
                                }
                                isex = FileFormatUtil.IsExcel2007File(ole.InnerFileFormatType);
                            }
                            else if (ffInfo.FileFormatType == FileFormatType.Doc)
                            {
                                ole.IsBeforeWord6 = ffInfo.IsBeforeWord6;
                            }
                            if (!isex)
                            {
                                Ss.FileSystem fsSub = new Ss.FileSystem(storage);
                                strm = new MemoryStream();
                                fsSub.Save(strm);
                            }
                        }
                        else
                        {
                            //Rest of the data is object contents
                            strm = storage.GetStream("CONTENTS");
                            // Any other storage supplies its CONTENTS stream, which is removed
                            // from the storage.
                            storage.Remove("CONTENTS");
                        }

                        // With no data found, the MBD storage stays in the compound file and
                        // IsReading is left as it was.
                        if (strm == null)
                        {
                            continue;
                        }
                        CompoundFile.Root.Remove(fname);
                        ole.IsReading = false;

                        // Native objects are parsed together with their storage; all others keep
                        // the raw bytes of the stream.
                        if (ole.IsNative)
                        {
                            ole.SetOle10NativeContent(strm, storage, true);
                        }
                        else
                        {
                            ole.m_ObjectData = strm.ToArray();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Imports XML maps only when the load filter asks for them. A non-empty XML stream is
        /// removed from the root and read by ImpXmlMaps through an XmlTextReader. The finally block
        /// closes the reader and disposes the DataImpWhole even if parsing throws.
        /// </summary>
        private void ReadXmlMap()
        {
            if ((loadFilterOptions & LoadDataFilterOptions.XmlMap) != 0)
            {
                MemoryStream xmlStream = CompoundFile.Root.GetStream("XML");

                if (xmlStream != null)
                {
                    if (xmlStream.Length != 0)
                    {
                        CompoundFile.Root.Remove("XML");

                        string xml = System.Text.Encoding.UTF8.GetString(xmlStream.GetBuffer());

                        XmlTextReader xmlReader = null;
                        DataImpWhole impWhole = null;
                        try
                        {
                            xmlReader = PalXmlStreamUtil.CreateXmlReader(xmlStream);
                            impWhole = new DataImpWhole(this.workbook);
                            ImpXmlMaps impxmlMaps = new ImpXmlMaps(impWhole, true);
                            impxmlMaps.Read(xmlReader);
                            xmlReader.Close();
                        }
                        finally
                        {
                            if (xmlReader != null) xmlReader.Close();
                            if (impWhole != null)
                            {
                                impWhole.Dispose();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decrypts the workbook stream in place from its current position, then restores that
        /// position so that parsing resumes there. Every child of the _SX_DB_CUR storage and the
        /// Revision Log stream are also decrypted and rewound to 0.
        /// </summary>
        private void DecryptedStream(Stream workbookStream, Aspose.Ss.FileSystem fs, BIFF7Encrypter encrypter)
        {
            EncrypterWriter ew = new EncrypterWriter();
            long pos= workbookStream.Position;
            ew.Decrypt(workbookStream, encrypter);
            workbookStream.Position = pos;

            Aspose.Ss.MemoryStorage userDefineStorage = fs.Root.GetStorage("_SX_DB_CUR");
            if (userDefineStorage != null)
            {
                for (int i = 0; i < userDefineStorage.Count; i++)
                {
                    MemoryStream userDefineStream = (MemoryStream)userDefineStorage.GetByIndex(i);
                    ew.Decrypt(userDefineStream, encrypter);
                    userDefineStream.Position = 0;
                }
            }
            MemoryStream revisionLogStorage = fs.Root.GetStream("Revision Log");
            if (revisionLogStorage != null)
            {
                ew.Decrypt(revisionLogStorage, encrypter);
                revisionLogStorage.Position = 0;
            }
        }


        /// <summary>
        /// Encrypts the same set of streams in the same order as DecryptedStream, using an
        /// Encrypter.
        /// </summary>
        private void EncryptedStream(Stream workbookStream, Aspose.Ss.FileSystem fs, Encrypter encrypter)
        {
            EncrypterWriter ew = new EncrypterWriter();
            long pos = workbookStream.Position;
            ew.Encrypt(workbookStream, encrypter);
            workbookStream.Position = pos;

            Aspose.Ss.MemoryStorage userDefineStorage = fs.Root.GetStorage("_SX_DB_CUR");
            if (userDefineStorage != null)
            {
                for (int i = 0; i < userDefineStorage.Count; i++)
                {
                    MemoryStream userDefineStream = (MemoryStream)userDefineStorage.GetByIndex(i);
                    ew.Encrypt(userDefineStream, encrypter);
                    userDefineStream.Position = 0;
                }
            }

            MemoryStream revisionLogStorage = fs.Root.GetStream("Revision Log");
            if (revisionLogStorage != null)
            {
                ew.Encrypt(revisionLogStorage, encrypter);
                revisionLogStorage.Position = 0;
            }
        }
        /// <summary>
        /// BIFF8X variant: it handles the workbook and _SX_DB_CUR streams like the other overload,
        /// but not Revision Log. An encryption stream, if present, is passed to
        /// EncryptSummaryStreamWriter.DecryptSummaryStream with the file system and then removed.
        /// </summary>
        private void EncryptedStream(Stream workbookStream, Ss.FileSystem fs, BIFF8XEncrypter encrypter)
        {
            EncrypterWriter ew = new EncrypterWriter();
            long pos = workbookStream.Position;
            ew.Encrypt(workbookStream, encrypter);
            workbookStream.Position = pos;

            Ss.MemoryStorage userDefineStorage = fs.Root.GetStorage("_SX_DB_CUR");
            if (userDefineStorage != null)
            {
                for (int i = 0; i < userDefineStorage.Count; i++)
                {
                    MemoryStream userDefineStream = (MemoryStream)userDefineStorage.GetByIndex(i);
                    ew.Encrypt(userDefineStream, encrypter);
                    userDefineStream.Position = 0;
                }
            }

            MemoryStream encryptionVersion = fs.Root.GetStream("encryption");
            if (encryptionVersion != null)
            {
                EncryptSummaryStreamWriter.DecryptSummaryStream(encryptionVersion, fs, encrypter);
                fs.Root.Remove("encryption");
            }
        }

        /// <summary>
        /// Loads a workbook from a compound file. The signature check runs first, before any entry
        /// is removed from fs. The stream under key is taken and removed, and Settings.Opening
        /// stays true while ReadWorkbookData parses it.
        /// </summary>
        internal void Read(Ss.FileSystem fs, String key)
        {
            bool isDigitallySigned = BinaryXMLSignatureValidate.IsDigitallySigned(fs);
            if (isDigitallySigned)
            {
                this.workbook.Settings.IsDigitallySigned = true;
                this.workbook.DigitalSignatureValidater = new BinaryXMLSignatureValidate(fs);
            }
            Stream workbookStream = fs.Root.GetStream(key);
            fs.Root.Remove(key);

            this.CompoundFile = fs;

            sheets.Workbook.Settings.Opening = true;
            this.ReadWorkbookData(fs, workbookStream);

            // The VBA storage becomes a VbaProject only when the workbook reports macros, but the
            // storage is removed from the root in both cases.
            Ss.MemoryStorage vbaStorage = fs.Root.GetStorage("_VBA_PROJECT_CUR");
            if (vbaStorage != null)
            {
                if (sheets.HasMacro)
                {
                    sheets.VBAProject = new VbaProject(this.workbook, vbaStorage, null);
                }
                fs.Root.Remove("_VBA_PROJECT_CUR");
            }
            if ((loadFilterOptions & LoadDataFilterOptions.DocumentProperties) != 0)
            {
                // Any exception from reading document properties is discarded, and loading still
                // finishes by clearing Opening.
                try
                {
                    ReadProperties(CompoundFile, sheets);
                }
                catch { }
            }
            sheets.Workbook.Settings.Opening = false;
        }

        /// <summary>
        /// Loads the built-in and custom property sets from fs, then turns some entries into
        /// workbook settings. A numeric Version is split into its high and low 16 bits and written
        /// as a dotted string. For example, 0x000C0000 gives the parts 12 and 0, formatted with
        /// widths 2 and 4.
        /// </summary>
        internal static void ReadProperties(Ss.FileSystem fs, WorksheetCollection sheets)
        {
            BuiltInDocumentPropertyCollection bin = sheets.BuiltInDocumentProperties;
            CustomDocumentPropertyCollection cuss = sheets.CustomDocumentProperties;
            DocPropsHelper.Load(fs, bin, cuss);

            if (bin.Contains("Version"))
            {
                DocumentProperty version = bin["Version"];
                if (version.Type == PropertyType.Number)
                {
                    int v = version.ToInt();
                    version.Value = PalFormatter.IntToStr((v & unchecked((int)0xFFFF0000)) >> 16, 2) + "." + PalFormatter.IntToStr(v & 0xFFFF, 4);
                }
            }
            // A DigSig blob goes to the VBA project's SignatureData03. The property is removed
            // whenever a VBA project exists, whatever its type.
            if ((sheets.VBAProject != null) && bin.Contains("DigSig"))
            {
                DocumentProperty dp = (DocumentProperty)bin["DigSig"];
                if (dp.Type == PropertyType.Blob)
                {
                    sheets.VBAProject.SignatureData03 = (byte[])dp.Value;
                }
                bin.Remove("DigSig");
            }

            if (cuss.Contains("_PID_LINKBASE"))
            {
                DocumentProperty bp = cuss["_PID_LINKBASE"];
                // A byte-array link base is decoded as UTF-16 without its final two bytes (one
                // code unit). Other values use ToString.
                if (bp.Value is byte[])
                {
                    byte[] v = (byte[])bp.Value;
                    bin.HyperlinkBase = System.Text.Encoding.Unicode.GetString(v, 0, v.Length - 2);
                }
                else
                {
                    bin.HyperlinkBase = bp.ToString();
                }
                cuss.Remove("_PID_LINKBASE");
            }
            // Walks the hyperlink blob from offset 4 and pairs entries with the sheets' hyperlinks
            // in sheet and list order. Each hyperlink waits at the same index j until an entry of
            // type 0 is found.
            if (cuss.Contains("_PID_HLINKS"))
            {
                DocumentProperty link = cuss["_PID_HLINKS"];
                Encoding u = Encoding.Unicode;
                if (link.Value is byte[])
                {
                    byte[] v = (byte[])link.Value;
                    int offset = 4;
                    foreach (Worksheet ws in sheets)
                    {
                        for (int j = 0; j < ws.m_Hyperlinks.Count; j++)
                        {
                            while (offset < v.Length)
                            {
                                // Fewer than 40 bytes left ends the whole method, not only the
                                // current sheet.
                                if (offset > v.Length - 40)
                                {
                                    return;
                                }
                                // Each entry skips 16 bytes. It then reads the type from +4 of the
                                // next 8 bytes and a text flag from +6 of the following 8, keeping
                                // that flag's position, and skips 4 more bytes before the string
                                // length.
                                offset += 16;
                                int type = BitConverter.ToInt32(v, offset + 4);
                                offset += 8;
                                int tpos = offset + 6;
                                int textFlag = BitConverter.ToInt16(v, offset + 6);
                                offset += 8;
                                offset += 4;
                                // The stored length counts UTF-16 characters, including the final
                                // one that is dropped. Doubling gives bytes, and fewer than 2
                                // bytes or more than remain ends the method.
                                int ll = BitConverter.ToInt32(v, offset) * 2;
                                offset += 4;
                                if (ll < 2 || ll > v.Length - offset)
                                {
                                    return;
                                }
                                string mstr = u.GetString(v, offset, ll - 2);
                                // String data is padded to a 4-byte boundary. For example, 5
                                // characters give ll = 10, and the offset advances 10 / 4 * 4 + 4
                                // = 12 bytes.
                                offset += ll % 4 == 0 ? ll : ll / 4 * 4 + 4;
                                if (offset > v.Length - 8)
                                {
                                    return;
                                }
                                offset += 4;
                                ll = BitConverter.ToInt32(v, offset) * 2;
                                offset += 4;
                                if (ll < 2 || ll > v.Length - offset)
                                {
                                    return;
                                }
                                string subAddress = u.GetString(v, offset, ll - 2);
                                offset += ll % 4 == 0 ? ll : ll / 4 * 4 + 4;
                                // ll above 2 means the sub-address has at least one character, and
                                // it is then added after a # sign.
                                if (ll > 2)
                                {
                                    mstr = mstr + "#" + subAddress;
                                }
                                // Only a type 0 entry uses up the current hyperlink. When its text
                                // flag is 1, the address is replaced and the low byte of the flag
                                // in the blob is set to 0.
                                if (type == 0)
                                {
                                    Hyperlink ele = ws.m_Hyperlinks[j];
                                    if (textFlag == 1)
                                    {
                                        ele.address = mstr;
                                        v[tpos] = 0;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }//end for class XlsWorkbookReader
}

//end for namespace
