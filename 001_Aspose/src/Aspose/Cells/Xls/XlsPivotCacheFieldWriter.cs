/*
 * Serializes one pivot cache field into BIFF8 record bytes for an XLS pivot cache stream. Write
 * first emits the field's SxFDB and SxFDBType records. It then writes either a calculated field's
 * formula and name records, or the field's shared items. Each item becomes its own small record,
 * packed into a byte buffer whose size is summed in advance by GetSharedItemSize. For grouped
 * fields it adds group items, a range record with start, end and interval values, and a discrete
 * index record, and each static Write*ToBin helper must return exactly the size that the sizing
 * switch predicts.
 */
using System;
using System.Text;
using System.Data;

using Aspose.Cells.Pivot;
using Aspose.Cells.Pivot.Record;

namespace Aspose.Cells.Xls
{
    /// <summary>
    /// Built for one field; its state is only references taken in the constructor, and Write
    /// appends that field's records to the given stream in a fixed order.
    /// </summary>
    internal class XlsPivotCacheFieldWriter
    {
        /// <summary>
        /// Takes references out of the data cache and the field up front; _data and _groupRange can
        /// be null, and most write paths check them before use.
        /// </summary>
        internal XlsPivotCacheFieldWriter(Aspose.Cells.OpenXML.DataPivotCache dataCache, PivotCacheField field)
        {
	        this.dataCache = dataCache;
            this._cache	   = dataCache._cache;
            this._field    = field;
            this._data     = field._data;
            this._groupRange = field._group;
	    }	

        Aspose.Cells.OpenXML.DataPivotCache dataCache;
        PivotCache _cache;
        PivotCacheField _field;
        internal CacheFieldGroupPr _groupRange;
        internal SharedItemCollection _data;

        #region calculate record size 

        /// <summary>
        /// Total encoded bytes of the field's own shared items, zero when there are none; sizes the
        /// buffer that WriteData fills from index 0.
        /// </summary>
        private int DataRecordSize 
        {
            get  
            {
                int res = 0;
                if(_data == null) return res;
                foreach (SharedItem item in _data)
                {
                    res += GetSharedItemSize(item);
                }
                return res;
            }
        }

        /// <summary>
        /// Same sum as DataRecordSize but for any collection, used for the start/end/interval list
        /// built inside Write.
        /// </summary>
        private int GetDataRecordSize(SharedItemCollection data)
        {	
	        int res = 0;
            if(data == null) return res;
            foreach (SharedItem item in data)
            {
                res += GetSharedItemSize(item);
            }
            return res;
        }

        /// <summary>
        /// Byte total of the group items; only _groupRange._data is checked, so _groupRange itself
        /// must be non-null.
        /// </summary>
        private int RangeDataRecordSize 
        {
            get  
            {
                int res = 0;
                if(_groupRange._data == null) return res;
                foreach (SharedItem item in _groupRange._data)
                {
                    res += GetSharedItemSize(item);
                }
                return res;
            }
        }

        /// <summary>
        /// Encoded size of one item record: a 4-byte header plus payload, e.g. a number is 4 + 8 =
        /// 12, a boolean 4 + 2 = 6, a string 4 + a 2-byte character count + the string bytes. Each
        /// value must equal what the matching writer returns, or WriteData would run past or fall
        /// short of the pre-sized buffer. Unlisted types count as a bare 4-byte header.
        /// </summary>
        private int GetSharedItemSize(SharedItem item)
        {
            switch (item.ItemType) {
			case SharedItemType.BlankValue:
				return 4;
			case SharedItemType.NumberValue:
				return 12;
			case SharedItemType.BooleanValue:
				return 6;
			case SharedItemType.ShortValue:
				return 6;
			case SharedItemType.StringValue:
                return 4 + 2 + BiffStringHelper.StringBytesLength(item.StringValue);
			case SharedItemType.ErrorValue:
				return 6;
			case SharedItemType.DateTimeValue:
				return 12;
			}
			return 4;
        }

        #endregion

        #region write formula
        /// <summary>
        /// Writes a 0xF9 record: a header whose length is 4 plus the formula length, then the
        /// formula length, the count of _sxNames, and the formula bytes. For a 10-byte formula the
        /// length field is 14 and the method returns 18, so the buffer needs that much room from
        /// offset.
        /// </summary>
        internal int WriteSxFmlaF9(byte[] buffer, int offset)
        {
            // tag
            buffer[offset] = 0xf9;
            buffer[offset + 1] = 0x00;
            
            Array.Copy(BitConverter.GetBytes((short)(4 + _field._binaryFormula.Length)), 0, buffer, offset + 2, 2);
            offset += 4;
            
            Array.Copy(BitConverter.GetBytes((short)(_field._binaryFormula.Length)), 0, buffer, offset, 2);
            Array.Copy(BitConverter.GetBytes((short)(_field._sxNames.Count)), 0, buffer, offset + 2, 2);
            offset += 4;

            Array.Copy(_field._binaryFormula, 0, buffer, offset, _field._binaryFormula.Length);
            return 8 + _field._binaryFormula.Length;
        }

        /// <summary>
        /// Writes a fixed 12-byte 0xF6 record with an 8-byte payload: two zero bytes, the name
        /// index as a 2-byte value, then 0xFF 0xFF and two zero bytes.
        /// </summary>
        internal int WriteSxNameF6(byte[] buffer, int offset, int nameIndex)
        {
            buffer[offset++] = 0xf6;
            buffer[offset++] = 0x00;

            buffer[offset++] = 0x08;
            buffer[offset++] = 0x00;
            
            buffer[offset++] = 0x00;
            buffer[offset++] = 0x00;

            Array.Copy(BitConverter.GetBytes((short)nameIndex), 0, buffer, offset, 2);
            offset += 2;

            buffer[offset++] = 0xFF;
            buffer[offset++] = 0xFF;
            buffer[offset++] = 0x00;
            buffer[offset] = 0x00;
            return 12;
        }
        #endregion

        #region WriteData

        /// <summary>
        /// Encodes every item back to back from index 0, advancing by each writer's returned size,
        /// so the buffer must come from the matching size sum. Item types outside the switch add no
        /// bytes.
        /// </summary>
        internal void WriteData(byte[] buffer, SharedItemCollection data)
        {
            int offset = 0;
            foreach (SharedItem item in data)
            {
                switch (item.ItemType)
                {
                    case SharedItemType.BlankValue:
                        offset += WriteNullToBin(buffer, offset);
                        break;
                    case SharedItemType.NumberValue:
                        offset += WriteSxNumberToBin(buffer, offset, item.DoubleValue);
                        break;
                    case SharedItemType.ShortValue:
                        offset += WriteSxIntToBin(buffer, offset, item.ShortValue);
                        break;
                    case SharedItemType.BooleanValue:
                        offset += WriteSxBoolToBin(buffer, offset, item.BooleanValue);
                        break;
					case SharedItemType.StringValue:
                        offset += WriteSxStringToBin(buffer, offset, item.StringValue);
						break;
					case SharedItemType.ErrorValue:
                        offset += WriteErrorToBin(buffer, offset, item.ErrorValue);
						break;
					case SharedItemType.DateTimeValue:
                        offset += WriteSxDateToBin(buffer, offset, item.DateTimeValue);
						break;
                }
            }
        }
        #endregion

        #region write
        /// <summary>
        /// Record order is SxFDB, SxFDBType, then either the formula plus one SxName record per
        /// name, or the item records followed by the discrete index record.
        /// </summary>
        internal void Write(DataOutStream stream)
        {
            SxFDBRecord sxfdb = new SxFDBRecord(_field);
            sxfdb.WriteRecord(stream);

            SxFDBTypeRecord sxfdbType = new SxFDBTypeRecord(_field._Type);
            sxfdbType.WriteRecord(stream);

            if (_field.IsCalculated)
            {
                // write formula
                SxFMLARecord sxfmla = new SxFMLARecord(_field);
                sxfmla.WriteRecord(stream);

                foreach (SxName sxName in _field._sxNames)
                {
                    SxNameRecord sxNameRec = new SxNameRecord(sxName);
                    sxNameRec.WriteRecord(stream);
                }
            }
            else
            {
                byte[] buffer = null;
                if(_field.HasGroup)
                {
                    // Grouped but without group items: fall back to the plain items and return
                    // early, so no range or discrete index record follows.
                    if (_groupRange == null || _groupRange._data == null)
                    {
                        if (_data != null && _data.Count > 0)
                        {
                            buffer = new byte[DataRecordSize];
                            WriteData(buffer, this._data);
                            stream.WriteData(buffer);
                        }
                        return;
                    }

                    if (_groupRange != null)
                    {
                        buffer = new byte[RangeDataRecordSize];
                        WriteData(buffer, _groupRange._data);
                        stream.WriteData(buffer);
                    }


                    // No discrete grouping means a numeric or date range group: write the SxRng
                    // record, then a value list of start, end and interval followed by the field's
                    // own items.
                    if (_groupRange._discretePr == null)
                    {
                        CacheRangeGroupPr rangePr = _groupRange._RangeGroupProperties;
                        SxRngRecord rangeRecord = new SxRngRecord(rangePr);
                        rangeRecord.WriteRecord(stream);

                        SharedItemCollection dateRange = new SharedItemCollection();

                        double groupIntervalNumber = rangePr._groupInterval;

                        if (rangePr._ByType == PivotGroupByType.RangeOfValues)
                        {
                            dateRange.AddNumber(rangePr._startNum);
                            dateRange.AddNumber(rangePr._endNum);
                            dateRange.AddNumber(groupIntervalNumber);
                            dateRange.AddRange(_data);
                        }
                        else
                        {
                            dateRange.AddDateTime(rangePr._startDate);
                            dateRange.AddDateTime(rangePr._endDate);
                            // The interval is stored as a 6-byte short item when it fits Int16,
                            // otherwise as a 12-byte number; e.g. 7 becomes a short and 40000 a
                            // number. The cast drops any fraction, so 7.5 is stored as 7.
                            if (groupIntervalNumber >= short.MinValue && groupIntervalNumber <= short.MaxValue)
                                dateRange.AddShort((short)groupIntervalNumber);
                            else
                                dateRange.AddNumber(groupIntervalNumber);
                            dateRange.AddRange(_data);
                        }

                        // Sized only after the list is complete, so the buffer fits start, end,
                        // interval and all items exactly.
                        buffer = new byte[GetDataRecordSize(dateRange)];
                        WriteData(buffer, dateRange);
                        stream.WriteData(buffer);

                    }
                }
                else
                {
                    // Without items nothing more is written, including the discrete index record.
                    if (_data == null) return;
                    // Group items replace the plain items when present; this reads
                    // _groupRange._data, so _groupRange must be set whenever HasGroupItems is
                    // true.
                    if (_field.HasGroupItems )
                    {
                        buffer = new byte[RangeDataRecordSize];
                        this.WriteData(buffer, _groupRange._data);
                        stream.WriteData(buffer);
                    }
                    else
                    {
                        buffer = new byte[DataRecordSize];
                        this.WriteData(buffer, this._data);
                        stream.WriteData(buffer);
                    }
                }

                // Reached only for non-calculated fields that did not return early above.
                WriteSxIsxoper(stream);
            }
        }

        /// <summary>
        /// Emits a 0xD9 record listing, as 2-byte values, the shared item index of each discrete
        /// group entry, and writes nothing without discrete properties. Three entries give a length
        /// field of 6 and a 10-byte buffer. Indices outside Int16 range wrap when cast to short.
        /// </summary>
        private void WriteSxIsxoper(DataOutStream stream)
        {
            if (_groupRange != null && _groupRange._discretePr != null)
            {
                int discretePrCount = _groupRange._discretePr.Count;
                int dataLen = discretePrCount * 2;
                int bufferLen = 4 + discretePrCount * 2;
                byte[] buffer = new byte[bufferLen];
                int offset = 0;
                // tag
                buffer[offset++] = 0xd9;
                buffer[offset++] = 0x00;
                // datalen
                Array.Copy(BitConverter.GetBytes((short)dataLen), 0, buffer, offset, 2);
                offset += 2;
                // write the shared item index of each discrete group item
                for (int i = 0; i < discretePrCount; i++)
                {
                    int discreteIndex =_groupRange._discretePr[i];
                    Array.Copy(BitConverter.GetBytes((short)discreteIndex), 0, buffer, offset, 2);
                    offset += 2;
                }

                stream.WriteData(buffer);
            }

        }
        #endregion

        #region build data buffer
        /// <summary>
        /// Writes a 6-byte 0xCB record with length 2, the error code byte and a zero pad; its bytes
        /// match WriteSxErrorToBin.
        /// </summary>
        internal static int WriteErrorToBin(byte[] buffer, int offset, byte error)
        {
            buffer[offset++] = 0xCB;
            buffer[offset++] = 0x00;
            buffer[offset++] = 0x02;
            buffer[offset++] = 0x00;
            buffer[offset++] = error;
            buffer[offset++] = 0x00;
            return 6;
        }
        /// <summary>
        /// A blank item is a 0xCF header with zero length and no payload.
        /// </summary>
        internal static int WriteNullToBin(byte[] buffer, int offset)
        {
            buffer[offset++] = 0xCF;
            buffer[offset++] = 0x00;
            buffer[offset++] = 0x00;
            buffer[offset++] = 0x00;
            return 4;
        }
        /// <summary>
        /// The record length is filled in last, by going back to recordOff + 2 once the string's
        /// byte size is known. Null or empty writes a zero count and length 3 and returns 7. The
        /// seventh byte is not written, so it keeps what the buffer holds, which is zero in a
        /// freshly allocated array. Otherwise the length is 2 plus the bytes the helper wrote, e.g.
        /// 4 string bytes give length 6 and a return of 10.
        /// </summary>
        internal static int WriteSxStringToBin(byte[] buffer, int offset, string strValue)
        {
            int recordOff =  offset;
            buffer[offset++] = 0xCD;
            buffer[offset++] = 0x00;
            offset += 2;
            int strLen = strValue == null ? 0 : strValue.Length;
            Array.Copy(BitConverter.GetBytes((short)strLen), 0, buffer, offset, 2);
            offset += 2;
            int len = 0;
            if (strValue == null || strValue == "")
            {
                Array.Copy(BitConverter.GetBytes((short)3), 0, buffer, recordOff + 2, 2);
                return 7;
            }
            else
            {
                len =  BiffStringHelper.WriteStringWithoutSize(buffer, offset, strValue);
                Array.Copy(BitConverter.GetBytes((short)(2 + len)), 0, buffer, recordOff + 2, 2);
                return 4 + len + 2;
            }
        }

        /// <summary>
        /// A number is a 0xC9 record carrying the 8-byte double from BitConverter, 12 bytes in all.
        /// </summary>
        internal static int WriteSxNumberToBin(byte[] buffer, int offset, double doubleValue)
        {
            buffer[offset++] = 0xC9;
            buffer[offset++] = 0x00;
            buffer[offset++] = 0x08;
            buffer[offset++] = 0x00;

            Array.Copy(BitConverter.GetBytes(doubleValue), 0, buffer, offset, 8);
            return 12;
        }
        /// <summary>
        /// A short is a 0xCC record with a 2-byte payload, 6 bytes in all.
        /// </summary>
        internal static int WriteSxIntToBin(byte[] buffer, int offset, Int16 value)
        {
            buffer[offset++] = 0xCC;
            buffer[offset++] = 0x00;
            buffer[offset++] = 0x02;
            buffer[offset++] = 0x00;

            Array.Copy(BitConverter.GetBytes(value), 0, buffer, offset, 2);
            return 6;
        }
        /// <summary>
        /// Booleans are stored as 1 or 0 followed by a zero pad byte.
        /// </summary>
        internal static int WriteSxBoolToBin(byte[] buffer, int offset, bool boolValue)
        {
            buffer[offset++] = 0xCA;
            buffer[offset++] = 0x00;
            buffer[offset++] = 0x02;
            buffer[offset++] = 0x00;
            buffer[offset++] = boolValue ? (byte)1 : (byte)0;
            buffer[offset++] = 0x00;
            return 6;
        }


        internal static int WriteSxErrorToBin(byte[] buffer, int offset, byte errorValue)
        {
            buffer[offset++] = 0xCB;
            buffer[offset++] = 0x00;
            buffer[offset++] = 0x02;
            buffer[offset++] = 0x00;
            buffer[offset++] = errorValue;
            buffer[offset++] = 0x00;
            return 6;
        }

        /// <summary>
        /// Dates use an 8-byte payload: year and month as 2-byte values, then day, hour, minute and
        /// second one byte each; milliseconds are dropped.
        /// </summary>
        internal static int WriteSxDateToBin(byte[] buffer, int offset, DateTime dataTime)
        {
            buffer[offset++] = 0xCE;
            buffer[offset++] = 0x00;
            buffer[offset++] = 0x08;
            buffer[offset++] = 0x00;

            Array.Copy(BitConverter.GetBytes((UInt16)(dataTime.Year)), 0, buffer, offset, 2);
		    Array.Copy(BitConverter.GetBytes((UInt16)dataTime.Month), 0, buffer, offset + 2, 2);

		    buffer[offset + 4] = (byte)dataTime.Day;
		    buffer[offset + 5] = (byte)dataTime.Hour;
		    buffer[offset + 6] = (byte)dataTime.Minute;
		    buffer[offset + 7] = (byte)dataTime.Second;
            
            return 12;
        }
        #endregion
    }
}
