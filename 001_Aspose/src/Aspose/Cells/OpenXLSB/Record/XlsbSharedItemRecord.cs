/*
 * Builds XLSB binary records for pivot caches and pivot tables. Each class sets a numeric record
 * identifier and fills the byte array `data`, writing multi-byte values with BitConverter and
 * copying them into fixed offsets. Shared-item values become typed records through a switch on
 * item type, done either by a lazily created singleton or by a static factory on the cache-record
 * class. Variable-length records work in two passes. They first add up the total length, reserving
 * 4 bytes plus two per character for each non-null string. They then write the fixed fields and
 * append the strings with XlsbHelper.WriteXLWideString, in the same order the strings were
 * counted. Several constructors also set presence flags on the objects they read, so building a
 * record changes its inputs.
 */
using System;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Pivot;

namespace Aspose.Cells.OpenXLSB.Record
{
    /// <summary>
    /// Holds no state of its own; it exists only to hand out one shared instance that maps shared
    /// items to records.
    /// </summary>
    internal class XlsbSharedItemRecord : XlsbRecord
    {
        /// <summary>
        /// Created on first call to GetInstance and then reused for the life of the process.
        /// </summary>
        private static XlsbSharedItemRecord instance = null;
        /// <summary>
        /// Guards creation so concurrent first callers cannot build two instances.
        /// </summary>
        private static readonly object _lock = new object();

        private XlsbSharedItemRecord()
        {
            
        }

        /// <summary>
        /// Uses double-checked locking: the outer null test skips the lock once the instance
        /// exists, and the inner test stops a second thread that was waiting on the lock from
        /// replacing the instance another thread just made.
        /// </summary>
        internal static XlsbSharedItemRecord GetInstance()
        {
            if (instance == null)
            {
                lock (_lock)
                {
                    if (instance == null)
                    {
                        instance = new XlsbSharedItemRecord();
                    }
                }
            }
            return instance;
        }

        /// <summary>
        /// Chooses the record class from item.ItemType. Any type not listed here, such as Index,
        /// leaves record null, so callers get null back rather than an exception.
        /// </summary>
        internal XlsbRecord GetSharedItemRecord(SharedItem item)
        {
            XlsbRecord record = null;
            switch (item.ItemType)
            {
                case SharedItemType.BlankValue:
                    record = new XlsbBrtPCDIMissingRecord(item);
                    break;
                case SharedItemType.DateTimeValue:
                    record = new XlsbBrtPCDIDatetimeRecord(item);
                    break;
                case SharedItemType.NumberValue:
                    record = new XlsbBrtPCDINumberRecord(item);
                    break;
                case SharedItemType.StringValue:
                    record = new XlsbBrtPCDIStringRecord(item);
                    break;
                case SharedItemType.ErrorValue:
                    record = new XlsbBrtPCDIErrorRecord(item);
                    break;
                case SharedItemType.BooleanValue:
                    record = new XlsbBrtPCDIBooleanRecord(item);
                    break;
            }

            return record;
        }

    }

    /// <summary>
    /// Writes a one-byte payload for a boolean shared item.
    /// </summary>
    internal class BrtPCDIBooleanRecord : XlsbRecord
    {
        internal BrtPCDIBooleanRecord(PivotRecordSharedItem item)
        {
            identifier = 22;
            data = new byte[1];
            // A new byte array starts zeroed, so false needs no write and only true sets 0x01.
            if (item.BooleanValue)
            {
                data[0] = 0x01;
            }
        }
    }

    /// <summary>
    /// Packs a date-time into an 8-byte payload: year and month take two bytes each, and day, hour,
    /// minute and second take one byte each. For example, month 12 lands in bytes 2–3, and second
    /// 59 lands in byte 7.
    /// </summary>
    internal class BrtPCDIDatetimeRecord : XlsbRecord
    {
        internal BrtPCDIDatetimeRecord(PivotRecordSharedItem item)
        {
            identifier = 25;
            short len = 8;
            data = new byte[len];
            DateTime time = item.DateTimeValue;
            int offSet = 0;
            // BitConverter returns four bytes for an int, and only the first two are copied. On
            // little-endian hosts those are the low-order bytes, which hold any year up to 9999.
            Array.Copy(BitConverter.GetBytes(time.Year), 0, data, offSet, 2);
            offSet += 2;
            Array.Copy(BitConverter.GetBytes(time.Month), 0, data, offSet, 2);
            offSet += 2;
            // Day, hour, minute and second all fit in one byte, so only the first byte of each
            // four-byte conversion is kept.
            Array.Copy(BitConverter.GetBytes(time.Day), 0, data, offSet, 1);
            offSet += 1;
            Array.Copy(BitConverter.GetBytes(time.Hour), 0, data, offSet, 1);
            offSet += 1;
            Array.Copy(BitConverter.GetBytes(time.Minute), 0, data, offSet, 1);
            offSet += 1;
            Array.Copy(BitConverter.GetBytes(time.Second), 0, data, offSet, 1);
            offSet += 1;
        }
    }

    /// <summary>
    /// Stores the item's error code as a single byte taken directly from ErrorValue.
    /// </summary>
    internal class BrtPCDIErrorRecord : XlsbRecord
    {
        internal BrtPCDIErrorRecord(PivotRecordSharedItem item)
        {
            identifier = 23;
            data = new byte[1];
            data[0] = item.ErrorValue;
        }
    }

    /// <summary>
    /// Writes the shared-item index as a 4-byte integer payload.
    /// </summary>
    internal class BrtPCDIIndexRecord : XlsbRecord
    {
        internal BrtPCDIIndexRecord(PivotRecordSharedItem item)
        {
            identifier = 26;
            data = new byte[4];
            Array.Copy(BitConverter.GetBytes(item.IndexValue), 0, data, 0, 4);
        }
    }

    /// <summary>
    /// Sets only the identifier and assigns no payload here, because a missing or blank item
    /// carries no value.
    /// </summary>
    internal class BrtPCDIMissingRecord : XlsbRecord
    {
        internal BrtPCDIMissingRecord(PivotRecordSharedItem item)
        {
            identifier = 20;
        }
    }

    /// <summary>
    /// Writes the value as an 8-byte double.
    /// </summary>
    internal class BrtPCDINumberRecord : XlsbRecord
    {
        internal BrtPCDINumberRecord(PivotRecordSharedItem item)
        {
            identifier = 21;
            data = new byte[8];
            Array.Copy(BitConverter.GetBytes(item.DoubleValue), 0, data, 0, 8);
        }
    }

    /// <summary>
    /// Builds a string item whose length is 4 bytes plus two per UTF-16 character. For example,
    /// "abc" gives 3 * 2 + 4 = 10 bytes.
    /// </summary>
    internal class BrtPCDIStringRecord : XlsbRecord
    {
        internal BrtPCDIStringRecord(PivotRecordSharedItem item)
        {
            identifier = 24;
            int len = 0;
            string stringVal = item.StringValue;
            len += stringVal.Length * 2 + 4;
            data = new byte[len];
            int offSet = 0;
            // WriteXLWideString returns the offset just past the written string. Nothing follows
            // the string in this record, so that offset is not used again.
            offSet = XlsbHelper.WriteXLWideString(data, offSet, stringVal);
        }
    }

    /// <summary>
    /// Serialises one cache row from a heterogeneous object array. Its static factory also turns a
    /// single shared item into its typed record.
    /// </summary>
    internal class XlsbBrtPCRRecord : XlsbRecord
    {
        /// <summary>
        /// Works in two passes over columnDatas. The first pass sums the byte size of each value by
        /// runtime type, and the second writes the values in the same order. The two type chains
        /// must stay identical, or offsets will run past or fall short of the buffer. For example,
        /// {5, "ab", true} sizes to 4 + (2 * 2 + 4) + 1 = 13 bytes.
        /// </summary>
        internal XlsbBrtPCRRecord(object[] columnDatas)
        {
            identifier = 33;
            int len = 0;
            object columnData = null;
            for (int i = 0; i < columnDatas.Length; i++)
            {
                columnData = columnDatas[i];
                // Each branch ends with continue, so a value is counted once, by the first type
                // that matches.
                if (columnData is int)
                {
                    len += 4;
                    continue;
                }
                if (columnData is double)
                {
                    len += 8;
                    continue;
                }
                // A DateTime takes 8 bytes, the same packed layout used by the date-time shared
                // item.
                if (columnData is DateTime)
                {
                    len += 8;
                    continue;
                }
                if (columnData is string)
                {
                    string stringVal = (string)columnData;
                    len += stringVal.Length * 2 + 4;
                    continue;
                }
                if (columnData is short)
                {
                    len += 2;
                    continue;
                }
                if (columnData is bool)
                {
                    len += 1;
                    continue;
                }
                // A null entry adds nothing and is skipped in both passes. Any other unlisted type
                // is counted as 4 bytes.
                if (columnData != null)
                {
                    len += 4;
                }
            }

            data = new byte[len];

            int offset = 0;
            // This write pass must visit types in the same order as the sizing pass so that each
            // offset lines up with the space reserved for it.
            for (int j = 0; j < columnDatas.Length; j++)
            {
                columnData = columnDatas[j];
                if (columnData is int)
                {
                    Array.Copy(BitConverter.GetBytes((int)columnData), 0, data, offset, 4);
                    offset += 4;
                    continue;
                }
                if (columnData is double)
                {
                    Array.Copy(BitConverter.GetBytes((double)columnData), 0, data, offset, 8);
                    offset += 8;
                    continue;
                }
                // Uses the same year/month (2 bytes each) then day/hour/minute/second (1 byte
                // each) packing as the date-time shared item.
                if (columnData is DateTime)
                {
                    DateTime time = (DateTime)columnData;

                    Array.Copy(BitConverter.GetBytes(time.Year), 0, data, offset, 2);
                    offset += 2;
                    Array.Copy(BitConverter.GetBytes(time.Month), 0, data, offset, 2);
                    offset += 2;
                    Array.Copy(BitConverter.GetBytes(time.Day), 0, data, offset, 1);
                    offset += 1;
                    Array.Copy(BitConverter.GetBytes(time.Hour), 0, data, offset, 1);
                    offset += 1;
                    Array.Copy(BitConverter.GetBytes(time.Minute), 0, data, offset, 1);
                    offset += 1;
                    Array.Copy(BitConverter.GetBytes(time.Second), 0, data, offset, 1);
                    offset += 1;
                    continue;
                }
                if (columnData is string)
                {
                    string stringVal = (string)columnData;
                    offset = XlsbHelper.WriteXLWideString(data, offset, stringVal);
                    continue;
                }
                if (columnData is short)
                {
                    Array.Copy(BitConverter.GetBytes((short)columnData), 0, data, offset, 2);
                    offset += 2;
                    continue;
                }
                if (columnData is bool)
                {
                    // The buffer is already zeroed, so false only advances the offset, while true
                    // writes 0x01.
                    if ((bool)columnData)
                    {
                        data[offset] = 0x01;
                    }
                    offset += 1;
                    continue;
                }
                // Fills the 4 bytes the sizing pass reserved for unlisted non-null types.
                if (columnData != null)
                {
                    Array.Copy(BitConverter.GetBytes((int)columnData), 0, data, offset, 4);
                    offset += 4;
                }
            }
        }
        private XlsbBrtPCRRecord()
        { 
           
        }

        /// <summary>
        /// A null item yields a missing-value record rather than null. Unlike the singleton's
        /// mapper, this switch also covers Index. Item types not listed return null.
        /// </summary>
        internal static XlsbRecord GetXlsbRecord(PivotRecordSharedItem item)
        {
            if (item == null)
            {
                return new BrtPCDIMissingRecord(item);
            }
            XlsbRecord xlsbrec = null;
            switch (item.ItemType)
            {
                case SharedItemType.Index:
                    xlsbrec = new BrtPCDIIndexRecord(item);
                    break;
                case SharedItemType.NumberValue:
                    xlsbrec = new BrtPCDINumberRecord(item);
                    break;
                case SharedItemType.DateTimeValue:
                    xlsbrec = new BrtPCDIDatetimeRecord(item);
                    break;
                case SharedItemType.BooleanValue:
                    xlsbrec = new BrtPCDIBooleanRecord(item);
                    break;
                case SharedItemType.StringValue:
                    xlsbrec = new BrtPCDIStringRecord(item);
                    break;
                case SharedItemType.ErrorValue:
                    xlsbrec = new BrtPCDIErrorRecord(item);
                    break;
                case SharedItemType.BlankValue:
                    xlsbrec = new BrtPCDIMissingRecord(item);
                    break;
            }
            return xlsbrec;
        }
    }

    /// <summary>
    /// Writes a field-count header followed by one 4-byte base index per pivot field. For example,
    /// 3 fields give 4 + 3 * 4 = 16 bytes. The identifier comes from the caller, so one layout
    /// serves more than one record type.
    /// </summary>
    internal class XlsbBeginISxVDRwsRecord : XlsbRecord
    {
        internal XlsbBeginISxVDRwsRecord(int id,PivotFieldCollection pivotFields)
        {
            identifier = id;
            int len = 4+pivotFields.Count*4;
            data = new byte[len];
            Array.Copy(BitConverter.GetBytes(pivotFields.Count), 0, data, 0, 4);
            int offset = 4;
            foreach (PivotField field in pivotFields.InnerList)
            {
                Array.Copy(BitConverter.GetBytes(field.BaseIndex), 0, data, offset, 4);
                // When the base index equals 65534, the upper two bytes of its slot are forced to
                // 0xFF instead of keeping the converted value.
                if (field.BaseIndex == 65534)
                {
                    data[offset + 2] = 0xff;
                    data[offset + 3] = 0xff;
                }
                offset += 4;
            }
        }
    }

    /// <summary>
    /// Reads item as a packed array: item[0] is a start position, item[2] an end position, and the
    /// values begin at index 4. It copies item[4 + item[0]] up to item[4 + item[2] - 1] as 4-byte
    /// ints. For example, item[0] = 1 and item[2] = 3 give 8 bytes holding item[5] and item[6].
    /// </summary>
    internal class XlsbBeginISxVisRecord : XlsbRecord
    {
        internal XlsbBeginISxVisRecord(int[] item)
        {
            identifier = 388;
            int len = (item[2] - item[0]) * 4;
            data = new byte[len];
            int loc = item[0];
            int offset = 0;

            for (int i = 4 + loc; i < 4 + item[2]; i++)
            {
                Array.Copy(BitConverter.GetBytes(item[i]), 0, data, offset, 4);
                offset += 4;
            }
        }
    }
    #region Begin
    /// <summary>
    /// Builds a data-item record with a 25-byte fixed part, plus the name string when one is set.
    /// Bytes 22–23 are left zero.
    /// </summary>
    internal class XlsbBeginSxDiRecord : XlsbRecord
    {
        internal XlsbBeginSxDiRecord(PivotField field)
        {
            identifier = 293;
            int len = 25;
            byte grbit = 0;
            byte[] unitName = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF };
            SxDI sxDi = field._sxDi;
            string name = sxDi._name;
            if (name != null)
            {
                len += name.Length * 2 + 4;
            }
            data = new byte[len];
            Array.Copy(BitConverter.GetBytes(field._sourceField._IndexInSourceFields), 0, data, 0, 4);
            Array.Copy(BitConverter.GetBytes(XlsbUtil.SetPivotAggregationFunction(sxDi._function)), 0, data, 4, 4);
            Array.Copy(BitConverter.GetBytes((int)sxDi._dataDisplayFormat), 0, data, 8, 4);

            Array.Copy(BitConverter.GetBytes(sxDi._baseFieldIndex), 0, data, 12, 4);
            // The previous and next base-item positions are written as fixed constants in the
            // base-item slot. Any other position writes the stored base item index.
            if (field.ShowValuesSetting.BaseItemPositionType == PivotItemPositionType.Previous)
            {
                Array.Copy(BitConverter.GetBytes(0x1000FC), 0, data, 16, 4);
            }
            else if (field.ShowValuesSetting.BaseItemPositionType == PivotItemPositionType.Next)
            {
                Array.Copy(BitConverter.GetBytes(0x1000FD), 0, data, 16, 4);
            }
            else
            {
                Array.Copy(BitConverter.GetBytes(sxDi._baseItemIndex), 0, data, 16, 4);
            }
            // Only the first two bytes of _number are copied, into bytes 20–21.
            Array.Copy(BitConverter.GetBytes(sxDi._number), 0, data, 20, 2);//in2
            int offset = 25;
            name = sxDi._name;
            // The name is read a second time with the same null test used for sizing. Bit 0x01 in
            // byte 24 is set only when the name is appended, so the flag and the trailing string
            // always appear together.
            if (name != null)
            {
                grbit |= 1;
                data[24] = grbit;
                offset = XlsbHelper.WriteXLWideString(data, offset, name);
            }
        }
    }

    /// <summary>
    /// Fills a 12-byte record from a four-entry int array. Bytes 0–1 take item[0]; byte 2 takes the
    /// low byte of item[1]; bytes 4–7 take item[2] - item[0]; byte 8 takes item[3] shifted right by
    /// one. For example, item[3] = 6 stores 3. The remaining bytes stay zero.
    /// </summary>
    internal class XlsbBeginSxLiRecord : XlsbRecord
    {
        internal XlsbBeginSxLiRecord(int[] item)
        {
            identifier = 297;
            data = new byte[12];
            Array.Copy(BitConverter.GetBytes(item[0]), 0, data, 0, 2);

            data[2] = (byte)(item[1] & 0xff);
            Array.Copy(BitConverter.GetBytes(item[2] - item[0]), 0, data, 4, 4);
            data[8] = (byte)((item[3] >> (int)1) & 0xff);
        }

    }

    /// <summary>
    /// Writes the table's location as seven 4-byte ints in a 36-byte record: the range bounds, then
    /// the first header row, first data row and first data column. The last two slots hold
    /// page-field layout counts.
    /// </summary>
    internal class XlsbBeginSxLocationRecord : XlsbRecord
    {
        internal XlsbBeginSxLocationRecord(PivotTable table)
        {
            identifier = 314;
            int len = 36;
            data = new byte[len];
            Array.Copy(BitConverter.GetBytes(table._row), 0, data, 0, 4);
            Array.Copy(BitConverter.GetBytes(table._lastRow), 0, data, 4, 4);
            Array.Copy(BitConverter.GetBytes(table._column), 0, data, 8, 4);
            Array.Copy(BitConverter.GetBytes(table._lastColumn), 0, data, 12, 4);
            Array.Copy(BitConverter.GetBytes(table.firstHeaderRow), 0, data, 16, 4);
            Array.Copy(BitConverter.GetBytes(table.firstDataRow), 0, data, 20, 4);
            Array.Copy(BitConverter.GetBytes(table.firstDataCol), 0, data, 24, 4);
            // With no page fields, bytes 28–35 stay zero.
            if (table.PageFields.Count > 0)
            {
                // If either stored page count is -1, the record falls back to all page fields in
                // one column. For example, 3 page fields give 3 and 1.
                if (table.rowPageCount == -1 || table.colPageCount == -1)
                {
                    Array.Copy(BitConverter.GetBytes(table.PageFields.Count), 0, data, 28, 4);
                    Array.Copy(BitConverter.GetBytes(1), 0, data, 32, 4);
                }
                else
                {
                    Array.Copy(BitConverter.GetBytes(table.rowPageCount), 0, data, 28, 4);
                    Array.Copy(BitConverter.GetBytes(table.colPageCount), 0, data, 32, 4);

                }
            }
        }
    }

    /// <summary>
    /// Builds a page-item record with a 13-byte fixed part, plus optional name and caption strings.
    /// Byte 12 flags which strings follow: 0x01 for the name and 0x02 for the caption.
    /// </summary>
    internal class XlsbBeginSxPiRecord : XlsbRecord
    {
        internal XlsbBeginSxPiRecord(PivotField field)
        {
            identifier = 289;
            int len = 13;
            byte grbit = 0;
            byte[] unitName = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF };
            SxPI sxpi = field._sxPi;
            string name = sxpi._name;
            if (name != null)
            {
                len += name.Length * 2 + 4;
                grbit |= 0x01;
            }
            name = sxpi._cap;
            if (name != null)
            {
                len += name.Length * 2 + 4;
                grbit |= 0x02;
            }
            data = new byte[len];
            Array.Copy(BitConverter.GetBytes(field._IndexInSourceFields), 0, data, 0, 4);

            // The selected index 32765 is written as a fixed four-byte pattern rather than
            // converted. Every other value is converted as an unsigned 32-bit int.
            if (field._sxPi._selectedItemIndex == 32765)
            {
                data[4] = 0xFE;
                data[5] = 0x00;
                data[6] = 0x10;
                data[7] = 0x00;
            }
            else
            {
                Array.Copy(BitConverter.GetBytes((uint)field._sxPi._selectedItemIndex), 0, data, 4, 4);
            }

            Array.Copy(BitConverter.GetBytes(field._sxPi._hier), 0, data, 8, 4);
            data[12] = grbit;
            int offset = 13;
            // The strings are appended name first, then caption, in the same order their sizes and
            // flag bits were counted.
            name = sxpi._name;
            if (name != null)
            {
                offset = XlsbHelper.WriteXLWideString(data, offset, name);
            }
            name = sxpi._cap;
            if (name != null)
            {
                offset = XlsbHelper.WriteXLWideString(data, offset, name);
            }
        }
    }

    /// <summary>
    /// Builds a pivot-field record with a 20-byte fixed part, plus up to three optional strings:
    /// display name, subtotal name and member-property caption.
    /// </summary>
    internal class XlsbBeginSxVDRecord : XlsbRecord
    {
        internal XlsbBeginSxVDRecord(PivotField field)
        {
            identifier = 285;
            int len = 20;
            SxVD vd = field._sxVd;
            byte[] unitName = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF };
            string name = vd._name;
            // Besides adding to the length, each null test sets a Contains flag on vd. This
            // changes the field's view data, and the flags are set before vd.grbit1 and vd.grbit2
            // are read below.
            if (name != null)
            {
                len += name.Length * 2 + 4;
                vd.ContainsDisplayName = true;
            }
            else
            {
                vd.ContainsDisplayName = false;
            }
            name = vd._SubName;
            if (name != null)
            {
                len += name.Length * 2 + 4;
                vd.ContainsSubName = true;
            }
            else
            {
                vd.ContainsSubName = false;
            }
            name = vd._MemberPropertyCaption;
            if (name != null)
            {
                len += name.Length * 2 + 4;
                vd.ContainsMemPropCaption = true;
            }
            else
            {
                vd.ContainsMemPropCaption = false;
            }


            data = new byte[len];

            // Byte 0 encodes the axis: 0x01 row, 0x02 column, 0x04 page, with 0x08 added when the
            // field is also a data field. For example, a column field that is data gives 0x0A. A
            // pure data field gives 0x08. An unlisted type gives 0x08 only when IsData is set, and
            // otherwise stays 0.
            switch (field._fieldType)
            {
                case PivotFieldType.Row:
                    if (field.IsData)
                    {
                        data[0] = 0x09;
                    }
                    else
                    {
                        data[0] = 0x01;
                    }
                    break;
                case PivotFieldType.Column:
                    if (field.IsData)
                    {
                        data[0] = 0x0A;
                    }
                    else
                    {
                        data[0] = 0x02;
                    }
                    break;
                case PivotFieldType.Page:
                    if (field.IsData)
                    {
                        data[0] = 0x0C;
                    }
                    else
                    {
                        data[0] = 0x04;
                    }
                    break;
                case PivotFieldType.Data:
                    data[0] = 0x08;
                    break;
                default:
                    if (field.IsData)
                    {
                        data[0] = 0x8;
                    }
                    break;
            }
            short subType = (short)vd._subtotalType;
            byte grbit1 = (byte)vd.grbit1;
            int grbit2 = vd.grbit2;
            // The subtotal type takes two bytes at offset 1, followed by grbit1 as a single byte
            // at offset 3.
            Array.Copy(BitConverter.GetBytes(subType), 0, data, 1, 2);

            data[3] = grbit1;
            Array.Copy(BitConverter.GetBytes((int)field._sxVd._number), 0, data, 4, 4);
            Array.Copy(BitConverter.GetBytes(grbit2), 0, data, 8, 4);
            // Without auto-show, the item count and field index fall back to 10 and -1 rather than
            // the stored values.
            if (field.IsAutoShow)
            {
                Array.Copy(BitConverter.GetBytes(vd._showItemSize), 0, data, 12, 4);
                Array.Copy(BitConverter.GetBytes((int)vd._showFieldIndex), 0, data, 16, 4);
            }
            else
            {
                Array.Copy(BitConverter.GetBytes(10), 0, data, 12, 4);// showlicount
                Array.Copy(BitConverter.GetBytes(-1), 0, data, 16, 4);// showfieldindex
            }
            // The optional strings are appended in the same order their lengths and flags were
            // computed, so each lands where the reserved space expects it.
            int offset = 20;
            name = vd._name;
            if (name != null)
            {
                offset = XlsbHelper.WriteXLWideString(data, offset, name);
            }
            name = vd._SubName;
            if (name != null)
            {
                offset = XlsbHelper.WriteXLWideString(data, offset, name);
            }
            name = vd._MemberPropertyCaption;
            if (name != null)
            {
                offset = XlsbHelper.WriteXLWideString(data, offset, name);
            }
        }
    }

    /// <summary>
    /// Builds the pivot view record: a 32-byte fixed header followed by up to eleven optional
    /// strings. Each string, when present, adds 4 bytes plus two per character and sets a matching
    /// Contains flag on the table's view data before its grbit values are read.
    /// </summary>
    internal class XlsbBeginSxViewRecord : XlsbRecord
    {
        internal XlsbBeginSxViewRecord(PivotTable table,int cacheId)
        {
            identifier = 280;
            int len = 32;
            SxView sxView = table._sxView;
            string name = sxView._name;
            if (name != null)
            {
                len += name.Length * 2 + 4;
            }
            name = sxView._dataName;
            if (name != null)
            {
                len += name.Length * 2 + 4;
                sxView.ContainsCaptionOfValuesField = true;
            }
            else
            {
                sxView.ContainsCaptionOfValuesField = false;
            }
            name = sxView._grandTotalName;
            if (name != null)
            {
                len += name.Length * 2 + 4;
                sxView.ContainsCaptionOfGrand = true;
            }
            else
            {
                sxView.ContainsCaptionOfGrand = false;
            }
            name = sxView._errorString;
            if (name != null)
            {
                len += name.Length * 2 + 4;
                sxView.ContainsErrorString = true;
            }
            else
            {
                sxView.ContainsErrorString = false;
            }
            name = sxView._nullString;
            if (name != null)
            {
                len += name.Length * 2 + 4;
                sxView.ContainsNullString = true;
            }
            else
            {
                sxView.ContainsNullString = false;
            }
            name = table._pageFieldStyle;
            if (name != null)
            {
                len += name.Length * 2 + 4;
                sxView.ContainsPageFieldStyle = true;
            }
            else
            {
                sxView.ContainsPageFieldStyle = false;
            }
            name = table.PivotTableStyleName;
            // The table style name counts only when displayTableStyle is on. The write pass checks
            // the same condition, so the size and content agree.
            if (table.displayTableStyle && name != null)
            {
                len += name.Length * 2 + 4;
                sxView.ContainsTableStyle = true;
            }
            else
            {
                sxView.ContainsTableStyle = false;
            }
            name = table._vacateStyle;
            if (name != null)
            {
                len += name.Length * 2 + 4;
                sxView.ContainsVacateStyle = true;
            }
            else
            {
                sxView.ContainsVacateStyle = false;
            }
            name = sxView._tag;
            if (name != null)
            {
                len += name.Length * 2 + 4;
                sxView.ContainsTag = true;
            }
            else
            {
                sxView.ContainsTag = false;
            }
            name = sxView._columnHeaderCaption;
            if (name != null)
            {
                len += name.Length * 2 + 4;
                sxView.ContainsColumnHeaderCaption = true;
            }
            else
            {
                sxView.ContainsColumnHeaderCaption = false;
            }
            name = sxView._rowHeaderCaption;
            if (name != null)
            {
                len += name.Length * 2 + 4;
                sxView.ContainsRowHeaderCaption = true;
            }
            else
            {
                sxView.ContainsRowHeaderCaption = false;
            }

            data = new byte[len];
            int grbit1 = sxView.grbit1;
            int grbit2 = sxView.grbit2;
            int grbit3 = sxView.grbit3;
            // Byte 0 holds the created version. Bytes 1–8 hold grbit1 and grbit2 as 4-byte ints,
            // and byte 9 holds the low byte of grbit3.
            data[0] = (byte)sxView._createdVersion;
            Array.Copy(BitConverter.GetBytes((int)grbit1), 0, data, 1, 4);
            Array.Copy(BitConverter.GetBytes(grbit2), 0, data, 5, 4);
            int at = OpenXMLUtil.PivotTableAutoFormatTypeToInt(table.AutoFormatType);
            // The auto-format value 4117 is handled specially. It sets bit 0x20 in byte 7, which
            // is inside the grbit2 slot and so must come after grbit2 is copied, and it writes 1
            // instead of 4117 into the auto-format slot below.
            if (at == 4117)
            {
                data[7] |= 0x20;
            }
            data[9] = (byte)grbit3;
            // Byte 12 records where the data field sits: 0x01 row or 0x02 column. With no data
            // field, it defaults to 0x02. A data field on any other axis leaves 0.
            if (table.DataField != null)
            {
                if (table.DataField._fieldType == PivotFieldType.Row)
                {
                    data[12] = 0x01;
                }
                else if (table.DataField._fieldType == PivotFieldType.Column)
                {
                    data[12] = 0x02;
                }
            }
            else
            {
                data[12] = 0x02;
            }
            data[13] = (byte)table.PageFieldWrapCount;//in1
            data[14] = 0x08;
            data[15] = (byte)sxView._minRefreshableVersion;
            Array.Copy(BitConverter.GetBytes(-1), 0, data, 16, 4);//in4

            if (at == 4117)
            {
                Array.Copy(BitConverter.GetBytes(1), 0, data, 20, 2);
            }
            else
            {
                // Only two bytes of the auto-format value are stored at offset 20.
                Array.Copy(BitConverter.GetBytes(at), 0, data, 20, 2);
            }
            // Bytes 22–27 stay zero, and the caller's cache id goes into bytes 28–31.
            Array.Copy(BitConverter.GetBytes(cacheId), 0, data, 28, 4);
            // From here the optional strings follow in the same order their lengths were summed
            // above.
            int offset = 32;
            name = sxView._name;
            if (name != null)
            {
                offset = XlsbHelper.WriteXLWideString(data, offset, name);
            }

            name = sxView._dataName;
            if (name != null)
            {
                offset = XlsbHelper.WriteXLWideString(data, offset, name);
            }
            name = sxView._grandTotalName;
            if (name != null)
            {
                offset = XlsbHelper.WriteXLWideString(data, offset, name);
            }

            name = sxView._errorString;
            if (name != null)
            {
                offset = XlsbHelper.WriteXLWideString(data, offset, name);
            }
            name = sxView._nullString;
            if (name != null)
            {
                offset = XlsbHelper.WriteXLWideString(data, offset, name);
            }
            name = sxView._pageFieldStyle;
            if (name != null)
            {
                offset = XlsbHelper.WriteXLWideString(data, offset, name);
            }
            name = table.PivotTableStyleName;
            if (table.displayTableStyle && name != null)
            {
                offset = XlsbHelper.WriteXLWideString(data, offset, name);
            }
            name = sxView._vacateStyle;
            if (name != null)
            {
                offset = XlsbHelper.WriteXLWideString(data, offset, name);
            }

            name = sxView._tag;
            if (name != null)
            {
                offset = XlsbHelper.WriteXLWideString(data, offset, name);
            }
            name = sxView._columnHeaderCaption;
            if (name != null)
            {
                offset = XlsbHelper.WriteXLWideString(data, offset, name);
            }
            name = sxView._rowHeaderCaption;
            if (name != null)
            {
                offset = XlsbHelper.WriteXLWideString(data, offset, name);
            }
        }
    }

    /// <summary>
    /// Builds a pivot-item record with a 7-byte fixed part (subtotal byte, 2-byte options, 4-byte
    /// index), plus an optional caption.
    /// </summary>
    internal class XlsbBeginSxVIRecord : XlsbRecord
    {
        internal XlsbBeginSxVIRecord(PivotItem item)
        {
            identifier = 282;
            int len = 7;
            ushort subtotalType = item._u_pivotItems._u_pivotField._sxVd._subtotalType;
            string name = item._caption;
            if (name != null)
            {
                len += name.Length * 2 + 4;
            }
            data = new byte[len];
            // Bit 0x0010 is added to a local copy of the options when a caption exists, so the
            // flag matches the appended string without changing item._options.
            short option = item._options;
            if (item._caption != null)
            {
                option |= 0x0010;
            }
            // Only an index of -1 gets the field's subtotal type in byte 0. Other items leave it
            // zero.
            if(item.Index==-1)
            {
                Array.Copy(BitConverter.GetBytes(subtotalType), 0, data, 0, 1);
            }
            Array.Copy(BitConverter.GetBytes(option), 0, data, 1, 2);
            Array.Copy(BitConverter.GetBytes(item.Index), 0, data, 3, 4);
            int offset = 7;
            name = item._caption;
            if (name != null)
            {
                offset = XlsbHelper.WriteXLWideString(data, offset, name);
            }
        }

        /// <summary>
        /// The parameter is not read. This always writes subtotal byte 0x01 with item index -1.
        /// </summary>
        internal XlsbBeginSxVIRecord(bool IsAutoSubtotals)
        {
            identifier = 282;
            data = new byte[7];
            data[0] = 0x01;
            Array.Copy(BitConverter.GetBytes(-1), 0, data, 3, 4);
        }

        /// <summary>
        /// Same layout as the boolean overload, but the subtotal byte is supplied by the caller.
        /// </summary>
        internal XlsbBeginSxVIRecord(byte subTotal)
        {
            identifier = 282;
            data = new byte[7];
            data[0] = subTotal;
            Array.Copy(BitConverter.GetBytes(-1), 0, data, 3, 4);
        }

    }
    /// <summary>
    /// Writes the same fields as the non-14 filter record, but shifted 4 bytes later: base field
    /// index at 4, item count at 8, subtotal set at 12 and flags at 14. Bytes 0–3 stay zero. The
    /// record is 15 bytes instead of 11.
    /// </summary>
    internal class XlsbBrtBeginPRFilter14Record : XlsbRecord
    {
        internal XlsbBrtBeginPRFilter14Record(PivotAreaFilter filt)
        {
            identifier = 1165;
            data = new byte[15];

            Array.Copy(BitConverter.GetBytes(filt.BaseFieldIndex), 0, data, 4, 2);
            // The base field index 65534 has bytes 6–7 forced to 0xFF, the same treatment the
            // non-14 record gives bytes 2–3.
            if (filt.BaseFieldIndex == 65534)
            {
                data[6] = 0xff;
                data[7] = 0xff;
            }
            // A null ItemIndexes list leaves the count as zero.
            if (filt.ItemIndexes != null)
            {
                Array.Copy(BitConverter.GetBytes(filt.ItemIndexes.Count), 0, data, 8, 4);
            }
            int subtots = filt._subtotalsSet;//in2
            Array.Copy(BitConverter.GetBytes(subtots), 0, data, 12, 2);

            byte grbit = 0x00;
            if (filt.Selected)
            {
                grbit |= 0x01;
            }
            data[14] = grbit;
        }
    }

    /// <summary>
    /// Filter layout: 2-byte base field index at 0, item count at 4, 2-byte subtotal set at 8, and
    /// a selection flag byte at 10.
    /// </summary>
    internal class XlsbBrtBeginPRFilterRecord : XlsbRecord
    {
        internal XlsbBrtBeginPRFilterRecord(PivotAreaFilter filt)
        {
            identifier = 251;
            data = new byte[11];

            Array.Copy(BitConverter.GetBytes(filt.BaseFieldIndex), 0, data, 0, 2);
            if (filt.BaseFieldIndex == 65534)
            {
                data[2] = 0xff;
                data[3] = 0xff;
            }
            if (filt.ItemIndexes != null)
            {
                Array.Copy(BitConverter.GetBytes(filt.ItemIndexes.Count), 0, data, 4, 4);
            }
            int subtots = filt._subtotalsSet;//in2
            Array.Copy(BitConverter.GetBytes(subtots), 0, data, 8, 2);

            byte grbit = 0x00;
            if (filt.Selected)
            {
                grbit |= 0x01;
            }
            data[10] = grbit;
        }
    }
    /// <summary>
    /// Stores the filter count at bytes 4–7 and leaves the first four bytes zero.
    /// </summary>
    internal class XlsbBrtBeginPRFilters14Record : XlsbRecord
    {
        internal XlsbBrtBeginPRFilters14Record(int count)
        {
            identifier = 1163;
            data = new byte[8];
            Array.Copy(BitConverter.GetBytes(count), 0, data, 4, 4);
        }
    }

    /// <summary>
    /// Carries only the number of filters in the pivot area, as a 4-byte int.
    /// </summary>
    internal class XlsbBrtBeginPRFiltersRecord : XlsbRecord
    {
        internal XlsbBrtBeginPRFiltersRecord(PivotArea sxRule)
        {
            identifier = 249;
            data = new byte[4];
            Array.Copy(BitConverter.GetBytes(sxRule._filters.Count), 0, data, 0, 4);
        }
    }

    /// <summary>
    /// Like the non-14 item record, but the index sits at offset 4 in an 8-byte payload.
    /// </summary>
    internal class XlsbBrtBeginPRFItem14Record : XlsbRecord
    {
        internal XlsbBrtBeginPRFItem14Record(int index)
        {
            identifier = 1167;
            data = new byte[8];
            Array.Copy(BitConverter.GetBytes(index), 0, data, 4, 4);
        }
    }

    /// <summary>
    /// Stores the item index as a 4-byte int.
    /// </summary>
    internal class XlsbBrtBeginPRFItemRecord : XlsbRecord
    {
        internal XlsbBrtBeginPRFItemRecord(int index)
        {
            identifier = 382;
            data = new byte[4];
            Array.Copy(BitConverter.GetBytes(index), 0, data, 0, 4);
        }
    }

    /// <summary>
    /// Builds a pivot-area rule: 12 fixed bytes, plus 16 more when the rule is partial, to hold the
    /// row and column bounds.
    /// </summary>
    internal class XlsbBrtBeginPRule14Record : XlsbRecord
    {
        internal XlsbBrtBeginPRule14Record(PivotArea sxRule)
        {
            identifier = 1161;
            int len = 12;
            if (sxRule.IsPartial)
            {
                len += 16;
            }
            data = new byte[len];
            // The field index values 255 and 254 are widened to -1 and -2 across four bytes. Any
            // other value writes a single byte at offset 4.
            if (sxRule.FieldIndex == 255)
            {
                Array.Copy(BitConverter.GetBytes(-1), 0, data, 4, 4);
            }
            else if (sxRule.FieldIndex == 254)
            {
                Array.Copy(BitConverter.GetBytes(-2), 0, data, 4, 4);
            }
            else
            {
                Array.Copy(BitConverter.GetBytes((short)sxRule.FieldIndex), 0, data, 4, 1);
            }
            data[8] = (byte)sxRule.RuleType;
            // Byte 9 packs eight boolean options, one bit each, from 0x01 (OnlyData) to 0x80
            // (CollapsedLevelsAreSubtotals).
            byte grbit = 0x00;
            if (sxRule.OnlyData)
            {
                grbit |= 0x01;
            }
            if (sxRule.OnlyLabel)
            {
                grbit |= 0x02;
            }
            if (sxRule.IsRowGrandIncluded)
            {
                grbit |= 0x04;
            }
            if (sxRule.IsColumnGrandIncluded)
            {
                grbit |= 0x08;
            }
            if (sxRule.CacheBased)
            {
                grbit |= 0x10;
            }
            if (sxRule.IsOutline)
            {
                grbit |= 0x20;
            }
            if (sxRule.IsPartial)
            {
                grbit |= 0x40;
            }
            if (sxRule.CollapsedLevelsAreSubtotals)
            {
                grbit |= 0x80;
            }
            data[9] = grbit;
            // The axis type and Dim are added together and shifted left four bits into a 2-byte
            // field. For example, axis 1 with Dim 2 gives (1 + 2) << 4 = 48, which is 0x30.
            ushort grbit2 = (ushort)(((byte)sxRule.AxisType + sxRule.Dim) << 4);
            Array.Copy(BitConverter.GetBytes(grbit2), 0, data, 10, 2);

            // Each bound is one byte written at the start of its own 4-byte slot, so bytes 13–15,
            // 17–19, 21–23 and 25–27 stay zero.
            if (sxRule.IsPartial)
            {
                data[12] = sxRule.IrwFirst;
                data[16] = sxRule.IrwLast;
                data[20] = sxRule.IcolFirst;
                data[24] = sxRule.IcolLast;
            }
        }
    }
    #endregion
}
