/*
 * Builds the binary payloads of XLSB records from workbook, table and pivot-cache objects. Each
 * constructor sets the record identifier and fills the data array that the base XlsbRecord
 * carries. Most constructors first compute the total length, allocate a zeroed array and then
 * write fields at fixed or running offsets. The length budget reserves four bytes plus two per
 * character for every string; the XlsbHelper string writers return the offset just past what they
 * wrote. Bytes left unwritten stay zero, which is how absent optional fields end up. The
 * shared-item records switch identifier and append a trailing block when an item is calculated or
 * unused. The string variant builds that block with ToSharedItemItemInfo. The set record copies a
 * range record's payload into its own.
 */
using System;
using System.Linq;
using System.Text;
using Aspose.Cells;

namespace Aspose.Cells.OpenXLSB.Record
{
    /// <summary>
    /// Row-item record: four zero bytes, a flag byte at offset 4, then the optional unique name and
    /// display name as wide strings from offset 5.
    /// </summary>
    class BrtSXTupleSetRowItemRecord : XlsbRecord
    {
        internal BrtSXTupleSetRowItemRecord(Aspose.Cells.Pivot.TupleSetRowItem rowItem)
        {
            identifier = 1035;
            int length = 1;
            int flags = 0;
            // A null row item leaves the length at 1, so the record is a single zero byte and the
            // write branch below is skipped.
            if (rowItem != null)
            {
                length += 4; //cch1 + cch2
                if (rowItem.uniqueName != null)
                {
                    // Each present string costs four bytes plus two per character. For example,
                    // uniqueName "AB" alone gives 1 + 4 + 8 = 13 bytes, flags 0x1, and the string
                    // fills offsets 5 to 12.
                    length += 4 + rowItem.uniqueName.Length * 2;
                    flags |= 0x1;
                }
                if (rowItem.displayName != null)
                {
                    length += 4 + rowItem.displayName.Length * 2;
                    flags |= 0x2;
                }
            }
            data = new byte[length];
            // A length other than 1 implies rowItem is non-null, so dereferencing it here cannot
            // happen for the null case. The first four bytes stay zero.
            if (length != 1)
            {
                // Bit 0x1 marks the unique name and 0x2 the display name. The strings are written
                // in that order, so a reader must check the bits in the same order.
                data[4] = (byte)(flags & 0x3);
                int p = 5;
                if (rowItem.uniqueName != null)
                {
                    p = XlsbHelper.WriteXLWideString(data, p, rowItem.uniqueName);
                }
                if (rowItem.displayName != null)
                {
                    p = XlsbHelper.WriteXLWideString(data, p, rowItem.displayName);
                }
            }
        }
    }
    /// <summary>
    /// Data-table record of 33 bytes: a 16-byte formula range, two 8-byte input-cell row/column
    /// pairs, and a flag byte at offset 32.
    /// </summary>
    class BrtTableRecord : XlsbRecord
    {
        internal BrtTableRecord(Aspose.Cells.FormulaModel.FormulaCellTable table)
        {
            identifier = 0x01AC;
            data = new byte[33];
            int p = 0;
            byte flag;
            XlsbHelper.WriteRef(table.FormulaRange, data, p);//fmlaAe
            p += 16;
            
            // The first input pair defaults to the row input cell. A one-input table driven by a
            // column input writes the column input cell here instead.
            int r = table.RowOfRow;
            int c = table.ColumnOfRow;
            if (!table.TwoInput && table.IsColumnInputed)
            {
                r = table.RowOfColumn;
                c = table.ColumnOfColumn;
            }
            Array.Copy(BitConverter.GetBytes(r), 0, data, p, 4);//dwRwInpRow1
            Array.Copy(BitConverter.GetBytes(c), 0, data, p + 4, 4);//dwColInpRow1
            p += 8;

            // Only two-input tables fill the second pair with the column input cell. Otherwise
            // offsets 24 to 31 stay zero, but p still advances so the flag byte lands at 32.
            if (table.TwoInput)
            {
                Array.Copy(BitConverter.GetBytes(table.RowOfColumn), 0, data, p, 4);//dwRwInpCol1
                Array.Copy(BitConverter.GetBytes(table.ColumnOfColumn), 0, data, p+4, 4);//dwColInpCol1
            }
            p += 8;

            // Bits: 0x1 row input, 0x2 two inputs, 0x4 and 0x8 deleted first and second input,
            // 0x10 always calculate.
            flag = 0;
            if (table.IsRowInputed)
                flag |= 0x1;
            if (table.TwoInput)
                flag |= 0x2;
            if (table.IsInput1Deleted)
                flag |= 0x4;
            if (table.IsInput2Deleted)
                flag |= 0x8;
            if (table.AlwaysCalc)
                flag |= 0x10;
            data[p] = flag;
        }
    }
    /// <summary>
    /// Custom workbook view record: window bounds, active tab, tab-bar width, GUID, merge interval,
    /// a 32-bit option mask and the view name.
    /// </summary>
    class BrtUserBookViewRecord : XlsbRecord
    {
        internal BrtUserBookViewRecord(CustomWorkbookView cView)
        {
            // The fixed part is 6 ints (24) + GUID (16) + 2 + flags (4) = 46 bytes. The name adds
            // 4 + 2n, so the total is 50 + 2n.
            int length = 50 + cView.Name.Length * 2;
            data = new byte[length];
            identifier = 0x018D;
            int p = 0;

            Array.Copy(BitConverter.GetBytes(cView.Left), 0, data, p, 4);
            p += 4;
            // Right and bottom edges are stored rather than width and height. For example, Left 10
            // and Width 100 are written as 10 and 110.
            Array.Copy(BitConverter.GetBytes(cView.Width + cView.Left), 0, data, p, 4);
            p += 4;
            Array.Copy(BitConverter.GetBytes(cView.Top), 0, data, p, 4);
            p += 4;
            Array.Copy(BitConverter.GetBytes(cView.Height + cView.Top), 0, data, p, 4);
            p += 4;
            Array.Copy(BitConverter.GetBytes(cView.ActiveTabId), 0, data, p, 4);
            p += 4;
            Array.Copy(BitConverter.GetBytes(cView.SheetTabBarWidth), 0, data, p, 4);
            p += 4;
            Array.Copy(cView.Guid.ToByteArray(), 0, data, p, 16);
            p += 16;
            // Only the first two bytes of the converted value are copied, so the interval must fit
            // in 16 bits.
            Array.Copy(BitConverter.GetBytes(cView.MergeTimeInterval), 0, data, p, 2);
            p += 2;
            int flag = 0;
            flag |= (cView.IsMinimized ? 1 : 0);
            flag |= (cView.DisplayHScrollBar ? 0x2 : 0);
            flag |= (cView.DisplayVScrollBar ? 0x4 : 0);
            flag |= (cView.DisplayTabBar ? 0x8 : 0);
            flag |= (cView.IsMaximized ? 0x10 : 0);
            flag |= (cView.DisplayFormulaBar ? 0x20 : 0);
            flag |= (cView.DisplayStatusBar ? 0x40 : 0);
            // Comment display takes two bits: None gives 0, Indicator gives 0x80, and any other
            // value gives 0x100. Object display below works the same way with 0x200 and 0x400.
            flag |= (cView.CommentDisplayType == CommentDisplayType.None ? 0x0 : (cView.CommentDisplayType == CommentDisplayType.Indicator ? 0x80 : 0x100));
            flag |= (cView.ObjectDisplayType == ObjectDisplayType.ShowAll ? 0x0 : (cView.ObjectDisplayType == ObjectDisplayType.Placeholder ? 0x200 : 0x400));
            flag |= (cView.IsPrintSet ? 0x800 : 0);
            flag |= (cView.HiddenRowColumn ? 0x1000 : 0);
            flag |= (cView.IsAutoUpdated ? 0x2000 : 0);
            flag |= (cView.AllMergeChanges ? 0x4000 : 0);
            flag |= (cView.MergeAutomaticChanges ? 0x8000 : 0);
            flag |= (cView.IsPersonalView ? 0x10000 : 0);
            Array.Copy(BitConverter.GetBytes(flag), 0, data, p, 4);
            p += 4;
            p = XlsbHelper.WriteXLWideString(data, p, cView.Name);
        }
    }
    /// <summary>
    /// Workbook properties record of 13 bytes. Offsets 0 to 3 stay zero, the discard-image-edit
    /// flag sits at 4, the default image DPI at 5 and the accuracy version at 9.
    /// </summary>
    class BrtWbProp14Record : XlsbRecord
    {
        internal BrtWbProp14Record(WorkbookSettings settings)
        {
            identifier = 0x045D;
            data = new byte[13];
            int p = 4;
            if (settings.discardImageEditData)
                data[p] = 0x1;
            p++;

            Array.Copy(BitConverter.GetBytes(settings.defaultImageDpi), 0, data, p, 4);
            p += 4;
            Array.Copy(BitConverter.GetBytes(settings.accuracyVersion), 0, data, p, 4);
        }
    }
    /// <summary>
    /// Unique-name record: four zero bytes, the 4-byte index at offset 4 and the name string at
    /// offset 8. That gives 12 + 2n bytes in total.
    /// </summary>
    class BrtItemUniqueNameRecord : XlsbRecord
    {
        internal BrtItemUniqueNameRecord(Aspose.Cells.Pivot.PivotCachedUniqueName n)
        {
            identifier = 0x083C;
            int length = 12 + n.Name.Length * 2;
            data = new byte[length];
            Buffer.BlockCopy(BitConverter.GetBytes(n.Index), 0, data, 4, 4);
            XlsbHelper.WriteXLWideString(data, 8, n.Name);
        }
    }
    /// <summary>
    /// Pivot cache extension record of 9 bytes. Bits at offset 4 are 0x1 slicer data, 0x2 subquery
    /// calc members, 0x4 subquery non-visual and 0x8 add calc members.
    /// </summary>
    class XlsbBrtBeginPCD14Record : XlsbRecord
    {
        internal XlsbBrtBeginPCD14Record(Aspose.Cells.Pivot.PivotCache cache)
        {
            identifier = 0x042A;
            data = new byte[9];
            Aspose.Cells.Pivot.PivotCacheX14Options x14Option = cache.X14Options;
            if (x14Option.IsSlicerData)
                data[4] |= 0x1;
            if (x14Option.supportSubqueryCalcMem)
                data[4] |= 0x2;
            if (x14Option.supportSubqueryNonVisual)
                data[4] |= 0x4;
            if (x14Option.supportAddCalcMems)
                data[4] |= 0x8;
            // A negative cache id is not written, so offsets 5 to 8 stay zero.
            if (x14Option.pivotCacheId >= 0)
                Array.Copy(BitConverter.GetBytes(x14Option.pivotCacheId), 0, data, 5, 4);
        }
    }
    /// <summary>
    /// Calculated-item record starting with -1 at offset 0. With a formula, it is followed by the
    /// formula length, the formula bytes and four trailing zero bytes; without one, by eight zero
    /// bytes.
    /// </summary>
    class XlsbBrtBeginPCDCalcItemRecord : XlsbRecord
    {
        internal XlsbBrtBeginPCDCalcItemRecord(Aspose.Cells.Pivot.PivotCalculatedItem item)
        {
            identifier = 0x00F5;
            int length = 4;
            if (item.BinaryFormula != null)
            {
                // A 4-byte length, the formula bytes, and 4 more bytes that are never written and
                // stay zero.
                length += 4 + item.BinaryFormula.Length + 4;
            }
            else
            {
                length += 8;
            }
            data = new byte[length];
            Array.Copy(BitConverter.GetBytes(-1), 0, data, 0, 4);
            if (item.BinaryFormula != null)
            {
                Array.Copy(BitConverter.GetBytes(item.BinaryFormula.Length), 0, data, 4, 4);
                Array.Copy(item.BinaryFormula, 0, data, 8, item.BinaryFormula.Length);
            }
        }
    }
    /// <summary>
    /// Field attribute record: a 16-bit type mask, a 4-byte item count and optionally the minimum
    /// and maximum as two 8-byte values.
    /// </summary>
    class XlsbBrtBeginPCDFAtblRecord : XlsbRecord
    {
        internal XlsbBrtBeginPCDFAtblRecord(Aspose.Cells.Pivot.PivotCacheField fdb)
        {
            identifier = 0x00BD;
            int length = 6;
            // The min/max pair is written only if it exists and either all dates fall within 0 to
            // Constants.MaxDate1900 or the field holds numbers. A text-only field or an
            // out-of-range date drops it, and 16 bytes are saved.
            bool flag8 = fdb._minMax != null;
            if (flag8)
            {
                if (fdb.ContainsDates)
                {
                    for (int t = 0; t < 2; t++)
                        if (fdb._minMax[t] < 0 || fdb._minMax[t] > Constants.MaxDate1900)
                        {
                            flag8 = false;
                            break;
                        }
                }
                else if (!fdb.ContainsNumbers)
                    flag8 = false;
            }
            if (flag8)
                length += 16;
            data = new byte[length];
            short t1 = 0;
            bool blankEtc = fdb.IsAllBlank;
            // A date field sets 0x4, plus 0x2 if it also holds non-dates. A non-date field sets
            // 0x2 when it has text, blanks or numbers.
            if (fdb.ContainsDates)
            {
                t1 |= 4;
                if (fdb.ContainsNonDate)
                {
                    t1 |= 2;
                }
            }
            else if ((fdb.ContainsText || fdb.ContainsBlanks) || fdb.ContainsNumbers)
                t1 |= 2;
            if (fdb.ContainsText)
                t1 |= 8;
            if (fdb.IsTextEtcField || blankEtc)
                t1 |= 0x1;
            if (fdb.ContainsBlanks)
                t1 |= 0x10;
            if (fdb.IsMixedTypesIgnoringBlanks)
                t1 |= 0x20;
            // The number bit 0x40 and integer bit 0x80 apply only to non-date fields. 0x80 also
            // requires every value to be an integer.
            if (fdb.ContainsNumbers && !fdb.ContainsDates)
                t1 |= 0x40;
            if (fdb.ContainsInts && !fdb.ContainsDates)
                if (fdb.IsAllInteger)
                    t1 |= 0x80;
            // Bit 0x100 tells a reader that the 16 min/max bytes follow at offset 6.
            if (flag8)
                t1 |= 0x100;
            if (fdb.ContainsLongText)
                t1 |= 0x200;
            Array.Copy(BitConverter.GetBytes(t1), 0, data, 0, 2);
            // Without item data the count at offsets 2 to 5 stays zero.
            if (fdb._data != null)
            {
                Array.Copy(BitConverter.GetBytes(fdb._data.Count), 0, data, 2, 4);
            }
            if (flag8)
            {
                int start = 6;
                for (int t = 0; t < 2; t++)
                {
                    Array.Copy(BitConverter.GetBytes(fdb._minMax[t]), 0, data, start, 8);
                    start += 8;
                }
            }
        }
    }
    /// <summary>
    /// Range-grouping record of 26 bytes: group-by type at 0, flags at 1, start at 2, end at 10 and
    /// interval at 18, each value 8 bytes.
    /// </summary>
    class XlsbBrtBeginPCDFGRangeRecord : XlsbRecord
    {
        internal XlsbBrtBeginPCDFGRangeRecord(Aspose.Cells.Pivot.CacheFieldGroupPr group)
        {
            Aspose.Cells.Pivot.CacheRangeGroupPr sxrg = group._RangeGroupProperties;
            identifier = 0x00DF;
            data = new byte[26];
            data[0] = (byte)XlsbUtil.SetPivotGroupByType(sxrg._ByType);
            byte flag = 0;
            if (sxrg._isAutoStart)
                flag |= 0x1;
            if (sxrg._isAutoEnd)
                flag |= 0x2;
            // A non-zero group-by type means date grouping. This sets 0x4 and chooses date serials
            // over plain numbers for the start and end.
            if (sxrg._ByType != 0)
                flag |= 0x4;
            data[1] = flag;
            if (sxrg._ByType != 0)
            {
                // Dates are converted to double serial values before writing, so start and end
                // share the 8-byte layout of the numeric branch.
                Array.Copy(BitConverter.GetBytes(CellsHelper.GetDoubleFromDateTime(sxrg._startDate, false)), 0, data, 2, 8);
                Array.Copy(BitConverter.GetBytes(CellsHelper.GetDoubleFromDateTime(sxrg._endDate, false)), 0, data, 10, 8);
            }
            else
            {
                Array.Copy(BitConverter.GetBytes(sxrg._startNum), 0, data, 2, 8);
                Array.Copy(BitConverter.GetBytes(sxrg._endNum), 0, data, 10, 8);
            }
            Array.Copy(BitConverter.GetBytes(sxrg._groupInterval), 0, data, 18, 8);
        }
    }
    /// <summary>
    /// Group record of 8 bytes: the parent field index followed by the base field index.
    /// </summary>
    class XlsbBrtBeginPCDFGroupRecord : XlsbRecord
    {
        internal XlsbBrtBeginPCDFGroupRecord(Aspose.Cells.Pivot.CacheFieldGroupPr range)
        {
            identifier = 0x00DB;
            data = new byte[8];
            Array.Copy(BitConverter.GetBytes(range._parentIndex), 0, data, 0, 4);
            Array.Copy(BitConverter.GetBytes(range._baseIndex), 0, data, 4, 4);
        }
    }
    /// <summary>
    /// Cache field record. The fixed header is 20 bytes: two flag bytes, number format, SQL type,
    /// hierarchy, level and map count. Name, caption, formula, member map and property name follow
    /// in that order, each only when present.
    /// </summary>
    class XlsbBrtBeginPCDFieldRecord : XlsbRecord
    {
        internal XlsbBrtBeginPCDFieldRecord(Aspose.Cells.Pivot.PivotCacheField sxFdb)
        {
            identifier = 0x00B7;
            int length = 20;
            // The member map costs a 4-byte byte count plus 4 bytes per entry. For example, three
            // entries add 16 bytes.
            int mpmapLength = sxFdb._mpMapList == null ? 0 : 4 + sxFdb._mpMapList.Length * 4;
            length += mpmapLength;
            if (sxFdb._name != null)
            {
                length += sxFdb._name.Length * 2 + 4;
            }
            if (sxFdb._caption != null)
            {
                length += sxFdb._caption.Length * 2 + 4;
            }
            if (sxFdb._binaryFormula != null)
            {
                length += 4 + sxFdb._binaryFormula.Length + 4;
            }
            if (sxFdb._propertyName != null)
            {
                length += sxFdb._propertyName.Length * 2 + 4;
            }
            data = new byte[length];

            if (sxFdb.IsServerBased)
                data[0] |= 0x1;
            if (sxFdb.CantGetUniqueItems)
                data[0] |= 0x2;
            // Bit 0x4 is set unless the field is marked as not coming from the source.
            if (!sxFdb.IsNotSrcField)
                data[0] |= 0x4;
            if (sxFdb._caption != null)
                data[0] |= 0x8;
            if (sxFdb.IsOlapMemPropField)
                data[0] |= 0x10;

            if (sxFdb._binaryFormula != null)
                data[1] = 0x1;
            if (sxFdb._propertyName != null)
                data[1] |= 0x2;

            int x = 2;
            // A number format of -1 is not written, so its four bytes stay zero.
            if (sxFdb._numFmtId != -1)
            {
                Array.Copy(BitConverter.GetBytes(sxFdb._numFmtId), 0, data, x, 4);
            }
            x += 4;
            Array.Copy(BitConverter.GetBytes(sxFdb.sqlType), 0, data, x, 2);
            x += 2;
            Array.Copy(BitConverter.GetBytes(sxFdb._hierarchy), 0, data, x, 4);
            x += 4;
            Array.Copy(BitConverter.GetBytes(sxFdb._level), 0, data, x, 4);
            x += 4;
            // The header holds the entry count of the map. The map block further on holds its size
            // in bytes (entries times four).
            Array.Copy(BitConverter.GetBytes(sxFdb._mpMapList == null ? 0 : sxFdb._mpMapList.Length), 0, data, x, 4);
            x += 4;
            if (sxFdb._name != null)
            {
                x = XlsbHelper.WriteXLWideString(data, x, sxFdb._name);
            }
            if (sxFdb._caption != null)
            {
                x = XlsbHelper.WriteXLWideString(data, x, sxFdb._caption);
            }

            if (sxFdb._binaryFormula != null)
            {
                Array.Copy(BitConverter.GetBytes(sxFdb._binaryFormula.Length), 0, data, x, 4);
                x += 4;
                Array.Copy(sxFdb._binaryFormula, 0, data, x, sxFdb._binaryFormula.Length);
                // The skip includes four bytes past the formula that stay zero, matching the 4 +
                // length + 4 in the length budget.
                x += sxFdb._binaryFormula.Length + 4;
            }

            if (mpmapLength != 0)
            {
                Array.Copy(BitConverter.GetBytes(sxFdb._mpMapList.Length * 4), 0, data, x, 4);
                x += 4;
                for (int i = 0; i < sxFdb._mpMapList.Length; i++)
                {
                    Array.Copy(BitConverter.GetBytes(sxFdb._mpMapList[i]), 0, data, x, 4);
                    x += 4;
                }
            }
            if (sxFdb._propertyName != null)
            {
                x = XlsbHelper.WriteXLWideString(data, x, sxFdb._propertyName);
            }
        }
    }
    /// <summary>
    /// Consolidation source record of 2 bytes. Offset 0 is 1 when pages are generated
    /// automatically; offset 1 stays zero.
    /// </summary>
    class XlsbBrtBeginPCDSConsolRecord : XlsbRecord
    {
        internal XlsbBrtBeginPCDSConsolRecord(Aspose.Cells.Pivot.ConsolidationPivotCacheDataSource source)
        {
            identifier = 0x00CF;
            data = new byte[2];
            if (source._autoPage)
                data[0] = 0x1;
        }
    }
    /// <summary>
    /// Consolidation page item record holding only the item name as a wide string.
    /// </summary>
    class XlsbBrtBeginPCDSCPItemRecord : XlsbRecord
    {
        internal XlsbBrtBeginPCDSCPItemRecord(string name)
        {
            identifier = 0x00D5;
            int length = name.Length * 2 + 4;
            data = new byte[length];
            int x = 0;
            x = XlsbHelper.WriteXLWideString(data, x, name);
        }
    }
    /// <summary>
    /// Consolidation set record: up to four 4-byte page-item indexes, followed by the payload of a
    /// range record built from dcon.
    /// </summary>
    class XlsbBrtBeginPCDSCSetRecord : XlsbRecord
    {
        internal XlsbBrtBeginPCDSCSetRecord(int[] sxTbg, Aspose.Cells.Pivot.DataExpDcon dcon)
        {
            identifier = 0x00D9;
            // Only the range record's data bytes are copied below. Its identifier is not written.
            var rng = new XlsbBrtBeginPCDSRangeRecord(dcon);
            int length = 16 + rng.data.Length;
            data = new byte[length];
            // Missing indexes stay zero and indexes past the fourth are ignored. For example, a
            // two-element array leaves offsets 8 to 15 zero.
            if (sxTbg.Length > 0)
                Array.Copy(BitConverter.GetBytes(sxTbg[0]), 0, data, 0, 4);
            if (sxTbg.Length > 1)
                Array.Copy(BitConverter.GetBytes(sxTbg[1]), 0, data, 4, 4);
            if (sxTbg.Length > 2)
                Array.Copy(BitConverter.GetBytes(sxTbg[2]), 0, data, 8, 4);
            if (sxTbg.Length > 3)
                Array.Copy(BitConverter.GetBytes(sxTbg[3]), 0, data, 12, 4);
            Array.Copy(rng.data, 0, data, 16, rng.data.Length);
        }
    }
    /// <summary>
    /// Cache source record of 8 bytes: the mapped source type, then the connection id for an
    /// external source. The connection id stays zero for other sources or when the cast fails.
    /// </summary>
    class XlsbBrtBeginPCDSourceRecord : XlsbRecord
    {
        internal XlsbBrtBeginPCDSourceRecord(Aspose.Cells.Pivot.PivotCache cache)
        {
            identifier = 0x00B9;
            data = new byte[8];
            Array.Copy(BitConverter.GetBytes(XlsbUtil.SetPivotSourceType(cache.SourceType)), 0, data, 0, 4);
            if (cache._DataSource.Type == Aspose.Cells.Pivot.PivotTableSourceType.External)
            {
                Aspose.Cells.Pivot.ExternalPivotCacheDataSource exter = cache._DataSource as Aspose.Cells.Pivot.ExternalPivotCacheDataSource;
                if (exter != null)
                    Array.Copy(BitConverter.GetBytes(exter.ConnectionId), 0, data, 4, 4);
            }
        }
    }
    /// <summary>
    /// Source range record: three header bytes, the optional sheet name and relationship id, then
    /// either a 16-byte cell reference or a name/text source.
    /// </summary>
    class XlsbBrtBeginPCDSRangeRecord : XlsbRecord
    {
                internal XlsbBrtBeginPCDSRangeRecord(Aspose.Cells.Pivot.DataExpDcon dcon)
        {
            identifier = 0x00BB;
            int length = 3;
            if (dcon.SheetName != null)
            {
                length += 4 + dcon.SheetName.Length * 2;
            }
            if (dcon.ExpRelId != null)
            {
                length += 4 + dcon.ExpRelId.Length * 2;
            }
            if (dcon.IsRef)
                length += 16;
            else
            {
                // A non-reference source uses ReferTo when it is non-empty and otherwise falls
                // back to the kept source text. The string writer below makes the same choice, so
                // the length matches.
                if (!string.IsNullOrEmpty(dcon.ReferTo))
                    length += 4 + dcon.ReferTo.Length * 2;
                else
                    length += 4 + dcon.dconRef.KeptSource.Length * 2;
            }
            data = new byte[length];
            int x = 3;
            if (dcon.SheetName != null)
            {
                // Bit 0x2 marks the sheet name and bit 0x1 the relationship id. They are written
                // in that order.
                data[2] |= 0x2;
                x = XlsbHelper.WriteXLWideString(data, x, dcon.SheetName);
            }
            if (dcon.ExpRelId != null)
            {
                data[2] |= 0x1;
                x = XlsbHelper.WriteXLNullableWideString(data, x, dcon.ExpRelId);
            }
            if (dcon.IsRef)
                XlsbHelper.WriteRef(dcon.Ca, data, x);
            else
            {
                // Offset 0 is 1 for a name or text source and 0 for a cell reference. Offset 1
                // flags a built-in name.
                data[0] = 0x1;
                if (dcon.IsBuiltIn)
                    data[1] = 0x1;
                if (!string.IsNullOrEmpty(dcon.ReferTo))
                    x = XlsbHelper.WriteXLWideString(data, x, dcon.ReferTo);
                else
                    x = XlsbHelper.WriteXLWideString(data, x, dcon.dconRef.KeptSource);
            }
        }
    }
    /// <summary>
    /// Pivot cache definition record: versions, flags, missing-items limit, refresh date, a second
    /// flag byte, the record count, then the refreshing user and the relationship id.
    /// </summary>
    class XlsbBrtBeginPivotCacheDefRecord : XlsbRecord
    {
        internal XlsbBrtBeginPivotCacheDefRecord(Aspose.Cells.OpenXML.DataPivotCache dataCache)
        {
            Aspose.Cells.Pivot.PivotCache cache = dataCache._cache;
            identifier = 0x00B3;
            int length = 21;
            string firstBy = cache.refreshedByWho;
            if (firstBy != null)
                length += firstBy.Length * 2 + 4;
            string rId = dataCache.RecordRelId;
            if (rId != null)
            {
                length += rId.Length * 2 + 4;
            }
            // A null user name still takes four bytes, so the string slot at offset 21 always
            // exists.
            if (firstBy == null)
                length += 4;
            data = new byte[length];
            // Refreshed and created versions are raised to at least 4. For example, 3 is written
            // as 4 and 6 is kept as 6.
            if (cache._refreshedVersion > 4)
                data[0] = cache._refreshedVersion;
            else
                data[0] = 4;
            data[1] = cache._minRefreshableVersion;
            if (cache._createdVersion > 4)
                data[2] = cache._createdVersion;
            else
                data[2] = 4;
            byte flag = 0;
            // Bit 0x1 requires the cache to be marked as saved and SaveData to agree for the XLSB
            // format.
            if (cache.IsDataSaved&& cache.SaveData(FileFormatType.Xlsb))
                flag |= 0x1;
            if (cache.RefreshOnFileOpen)
                flag |= 0x4;
            if (cache.OptimizeCache)
                flag |= 0x8;
            if (cache.EnableRefresh)
                flag |= 0x10;
            if (cache.IsBackgroundQuery)
                flag |= 0x20;
            if (cache.UpgradeOnRefresh)
                flag |= 0x40;
            if (cache.IsTupleCache)
                flag |= 0x80;
            data[3] = flag;
            Array.Copy(BitConverter.GetBytes(cache._missingItemsLimit), 0, data, 4, 4);
            // A refresh date of zero or less is left as eight zero bytes.
            if (cache._refreshDateDValue > 0)
                Array.Copy(BitConverter.GetBytes(cache._refreshDateDValue), 0, data, 8, 8);
            int x = 16;
            byte flag2 = 0;
            // Bit 0x1 of the second flag byte is always set. 0x2 is set only for a non-empty
            // relationship id, yet a non-null empty id is still written below.
            flag2 |= 0x1;
            if (rId != null && rId != "")
                flag2 |= 0x2;
            if (cache.SupportSubquery)
                flag2 |= 0x4;
            if (cache.SupportAdvancedDrill)
                flag2 |= 0x8;
            data[16] = flag2;
            Array.Copy(BitConverter.GetBytes(cache.RecordCount), 0, data, 17, 4);
            x = 21;
            x = XlsbHelper.WriteXLWideString(data, x, firstBy);
            if (rId != null)
                x = XlsbHelper.WriteXLNullableWideString(data, x, rId);
        }
    }
    /// <summary>
    /// Cache id record: the 4-byte cache id followed by the relationship id as a nullable wide
    /// string.
    /// </summary>
    class XlsbBrtBeginPivotCacheIDRecord : XlsbRecord
    {
        internal XlsbBrtBeginPivotCacheIDRecord(int cacheId, string rId)
        {
            identifier = 0x0182;
            int length = 4;
            length += rId.Length * 2 + 4;
            data = new byte[length];
            Array.Copy(BitConverter.GetBytes(cacheId), 0, data, 0, 4);
            int x = 4;
            x = XlsbHelper.WriteXLNullableWideString(data, x, rId);
        }
    }
    /// <summary>
    /// Pivot name record of 6 bytes: the field index, the function byte and an option byte.
    /// </summary>
    class XlsbBrtBeginPNameRecord : XlsbRecord
    {
        internal XlsbBrtBeginPNameRecord(Aspose.Cells.Pivot.SxName name)
        {
            identifier = 0x00FF;
            data = new byte[6];
            // The double cast sign-extends through 16 bits. For example, a field of 65535 becomes
            // -1 and is written as four 0xFF bytes.
            Array.Copy(BitConverter.GetBytes((int)(short)name.Field), 0, data, 0, 4);
            // A function of 0xFFFF is written as 1. Any other function keeps only its low byte.
            if (name.Function == 0xffff)
                data[4] = 1;
            else
                Array.Copy(BitConverter.GetBytes(name.Function), 0, data, 4, 1);
            if ((name.Option & 0x2) != 0)
                data[5] = 0x1;
        }
    }
    /// <summary>
    /// Name pair record of 9 bytes: the option byte at 0, two field bytes at 1 and two item-index
    /// bytes at 5. Offsets 3, 4, 7 and 8 stay zero.
    /// </summary>
    class XlsbBrtBeginPNPairRecord : XlsbRecord
    {
        internal XlsbBrtBeginPNPairRecord(Aspose.Cells.Pivot.SxNamePair pair)
        {
            identifier = 0x0103;
            data = new byte[9];
            Array.Copy(BitConverter.GetBytes(pair.Option), 0, data, 0, 1);
            Array.Copy(BitConverter.GetBytes(pair.Field), 0, data, 1, 2);
            Array.Copy(BitConverter.GetBytes(pair.ItemIndex), 0, data, 5, 2);
        }
    }
    /// <summary>
    /// Boolean shared item. Calculated or unused items use the extended identifier and add six
    /// bytes: a flag byte with 0x2 for calculated and 0x1 for unused, then zeros.
    /// </summary>
    class XlsbBrtPCDIBooleanRecord : XlsbRecord
    {
        internal XlsbBrtPCDIBooleanRecord(Aspose.Cells.Pivot.SharedItem item)
        {
            if (item._isCalculated || item._unUsed)
                identifier = 0x001D;
            else
                identifier = 0x0016;
            short length = 1;
            if (item._isCalculated || item._unUsed)
            {
                length += 6;
            }
            data = new byte[length];
            if (item.BooleanValue)
                data[0] = 0x1;
            if (item._isCalculated)
                data[1] = 0x2;
            if (item._unUsed)
                data[1] |= 0x1;
        }
    }
    /// <summary>
    /// Date-time shared item. It packs year and month as two bytes each and day, hour, minute and
    /// second as one byte each into 8 bytes, followed by the six-byte extension when needed.
    /// </summary>
    class XlsbBrtPCDIDatetimeRecord : XlsbRecord
    {
        internal XlsbBrtPCDIDatetimeRecord(Aspose.Cells.Pivot.SharedItem item)
        {
            if (item._isCalculated || item._unUsed)
                identifier = 0x0020;
            else
                identifier = 0x0019;
            short length = 8;
            if (item._isCalculated || item._unUsed)
            {
                length += 6;
            }
            data = new byte[length];
            DateTime value = item.DateTimeValue;
            int x = 0;
            Array.Copy(BitConverter.GetBytes(value.Year), 0, data, x, 2);
            x += 2;
            Array.Copy(BitConverter.GetBytes(value.Month), 0, data, x, 2);
            x += 2;
            Array.Copy(BitConverter.GetBytes(value.Day), 0, data, x, 1);
            x += 1;
            Array.Copy(BitConverter.GetBytes(value.Hour), 0, data, x, 1);
            x += 1;
            Array.Copy(BitConverter.GetBytes(value.Minute), 0, data, x, 1);
            x += 1;
            Array.Copy(BitConverter.GetBytes(value.Second), 0, data, x, 1);
            x += 1;
            // Here x equals 8, so both flag writes hit the first extension byte.
            if (item._isCalculated)
                data[8] = 0x2;
            if (item._unUsed)
                data[x] |= 0x1;
        }
    }
    /// <summary>
    /// Error shared item: the one-byte error code, followed by the six-byte extension for
    /// calculated or unused items.
    /// </summary>
    class XlsbBrtPCDIErrorRecord : XlsbRecord
    {
        internal XlsbBrtPCDIErrorRecord(Aspose.Cells.Pivot.SharedItem item)
        {
            if (item._isCalculated || item._unUsed)
                identifier = 0x001E;
            else
                identifier = 0x0017;
            short length = 1;
            if (item._isCalculated || item._unUsed)
            {
                length += 6;
            }
            data = new byte[length];
            data[0] = item.ErrorValue;
            if (item._isCalculated)
                data[1] = 0x2;
            if (item._unUsed)
                data[1] |= 0x1;
        }
    }
    /// <summary>
    /// Missing shared item. It carries no value, so the record body is just the six-byte extension
    /// when the item is calculated or unused.
    /// </summary>
    class XlsbBrtPCDIMissingRecord : XlsbRecord
    {
        internal XlsbBrtPCDIMissingRecord(Aspose.Cells.Pivot.SharedItem item)
        {
            if (item._isCalculated || item._unUsed)
                identifier = 0x001B;
            else
                identifier = 0x0014;
            if (item._isCalculated || item._unUsed)
            {
                int length = 6;
                data = new byte[length];
            }
            if (item._isCalculated)
                data[0] = 0x2;
            if (item._unUsed)
                data[0] |= 0x1;
        }
    }
    /// <summary>
    /// Number shared item: the 8-byte double, followed by the six-byte extension for calculated or
    /// unused items.
    /// </summary>
    class XlsbBrtPCDINumberRecord : XlsbRecord
    {
        internal XlsbBrtPCDINumberRecord(Aspose.Cells.Pivot.SharedItem item)
        {
            if (item._isCalculated || item._unUsed)
                identifier = 0x001C;
            else
                identifier = 0x0015;
            short length = 8;
            if (item._isCalculated || item._unUsed)
            {
                length += 6;
            }
            data = new byte[length];
            Array.Copy(BitConverter.GetBytes(item.DoubleValue), 0, data, 0, 8);
            if (item._isCalculated)
                data[8] = 0x2;
            if (item._unUsed)
                data[8] |= 0x1;
        }
    }
    /// <summary>
    /// String shared item: the value as a wide string, followed by the item-info block when
    /// ToSharedItemItemInfo returns one. The block also selects the extended identifier.
    /// </summary>
    class XlsbBrtPCDIStringRecord : XlsbRecord
    {
        internal XlsbBrtPCDIStringRecord(Aspose.Cells.Pivot.SharedItem item)
        {
            int length = 0;
            byte[] itemInfo = ToSharedItemItemInfo(item);
            if (itemInfo != null)
            {
                identifier = 0x001F;
                length += itemInfo.Length;
            }
            else
                identifier = 0x0018;

            length += item.StringValue.Length * 2 + 4;
            data = new byte[length];
            int x = 0;
            x = XlsbHelper.WriteXLWideString(data, x, item.StringValue);
            if (itemInfo != null)
                Array.Copy(itemInfo, 0, data, x, itemInfo.Length);
        }

        /// <summary>
        /// Decides whether an item-info block is needed: the item is calculated or unused, has a
        /// caption, or has member properties.
        /// </summary>
        internal static bool HasSharedItemItemInfo(Aspose.Cells.Pivot.SharedItem item)
        {
            if (item._isCalculated || item._unUsed)
                return true;
            if (item.Caption != null)
                return true;
            if (item._MemberProperties != null)
                return true;
            return false;
        }

        /// <summary>
        /// Builds the item-info block. The base is 6 bytes: two flag bytes and a 4-byte slot that
        /// holds the member-property count when properties exist and otherwise stays zero.
        /// </summary>
        internal static byte[] ToSharedItemItemInfo(Aspose.Cells.Pivot.SharedItem item)
        {
            if (HasSharedItemItemInfo(item))
            {
                int length = 6;
                if (item.Caption != null)
                {
                    // For example, caption "Hi" and two member properties give 6 + 8 + 8 = 22
                    // bytes. The caption fills 2 to 9, the count goes at 10 and the properties at
                    // 14 and 18.
                    length += item.Caption.Length * 2 + 4;
                }
                if (item._MemberProperties != null)
                {
                    length += item._MemberProperties.Length * 4;
                }
                byte[] data = new byte[length];
                int x = 0;
                if (item._isCalculated)
                    data[x] |= 0x2;
                if (item._unUsed)
                    data[x] |= 0x1;
                // Bit 0x4 tells a reader that a caption string follows the two flag bytes.
                if (item.Caption != null)
                    data[x] |= 0x4;
                x += 2;
                if (item.Caption != null)
                    x = XlsbHelper.WriteXLWideString(data, x, item.Caption);
                if (item._MemberProperties != null)
                {
                    Array.Copy(BitConverter.GetBytes(item._MemberProperties.Length), 0, data, x, 4);
                    x += 4;
                    for (int i = 0; i < item._MemberProperties.Length; i++)
                    {
                        Array.Copy(BitConverter.GetBytes(item._MemberProperties[i]), 0, data, x, 4);
                        x += 4;
                    }
                }
                return data;
            }
            // Null means the item needs no extension, and the caller then uses the short string
            // identifier.
            return null;
        }
    }
}
