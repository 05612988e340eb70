/*
 * Builds BIFF record 0x087F carrying one auto-filter criterion. Each Set method grows Length from
 * the constructor's 12 and allocates the payload. It then writes a 12-byte header with the filter
 * range through WriteHeader, followed by the criterion fields.
 */
using System;
using System.Text;

namespace Aspose.Cells.Record
{
    internal class ContinueFrt12Record:BIFFRecord
    {
        internal ContinueFrt12Record()
        {
            Identifier = 0x087F;
            Length = 12;
        }
        /// <summary>
        /// Encodes the criterion as UTF-16 and adds 11 bytes of fields plus the text. Byte 12 is 6
        /// and byte 13 is 2; byte 14 holds the character count in one byte. Byte 15 is 1 when the
        /// text has no ? or * wildcard, byte 22 is 1, and the text starts at 23. For example, "abc"
        /// gives 6 text bytes and Length 29.
        /// </summary>
        internal void SetFilterCriteria(FilterColumn filter, object criteria)
        {
            string s = criteria.ToString();
            byte[] buf = Encoding.Unicode.GetBytes(s);
            Length += (short)(11 + buf.Length);
            data = new byte[Length];
            int sindex = WriteHeader(filter.FilterColumns.AutoFilter.RangeArea);
            data[sindex] = (byte)(6);
            data[sindex + 1] = (byte)2;
            data[sindex + 2] = (byte)(buf.Length / 2);
            if (s.IndexOf('?') < 0 && s.IndexOf('*') < 0)
            {
                data[sindex + 3] = 1;
            }
            sindex += 10;
            data[sindex] = 1;
            sindex++;
            Array.Copy(buf, 0, data, sindex, buf.Length);
        }
        /// <summary>
        /// Adds 24 bytes: year, month, a 4-byte day, hour, minute and second from offset 12, then
        /// at offset 32 a grouping code from 1 for month to 5 for second; year and other groupings
        /// leave 0.
        /// </summary>
        internal void SetFilterDateTimeGroup(FilterColumn filter, DateTimeGroupItem criteria)
        {
            Length +=(short)24;
            data = new byte[Length];
            int index  = WriteHeader(filter.FilterColumns.AutoFilter.RangeArea);

            Array.Copy(BitConverter.GetBytes((short)criteria.Year), 0, data, index, 2);
            Array.Copy(BitConverter.GetBytes((short)criteria.Month), 0, data, index + 2, 2);
            Array.Copy(BitConverter.GetBytes(criteria.Day), 0, data, index + 4, 4);
            Array.Copy(BitConverter.GetBytes((short)criteria.Hour), 0, data, index + 8, 2);
            Array.Copy(BitConverter.GetBytes((short)criteria.Minute), 0, data, index + 10, 2);
            Array.Copy(BitConverter.GetBytes((short)criteria.Second), 0, data, index + 12, 2);
            index += 20;
            int v=0;
            switch(criteria.DateTimeGroupingType)
            {
                case DateTimeGroupingType.Month : v = 1; break;
                case DateTimeGroupingType.Day : v = 2; break;
                case DateTimeGroupingType.Hour : v = 3; break;
                case DateTimeGroupingType.Minute : v = 4; break;
                case DateTimeGroupingType.Second : v = 5; break;
                default: break;
            }
            if (v != 0)
            {
                data[index] = (byte)v;
            }
        }
        /// <summary>
        /// Adds 10 bytes and writes only the marker bytes 0x0c and 0x02 at offsets 12 and 13.
        /// </summary>
        internal void SetFilterMatchBlank(FilterColumn filter)
        {
            Length += 10;
            data = new byte[Length];
            int index = WriteHeader(filter.FilterColumns.AutoFilter.RangeArea);
            data[index] = 0x0c;
            data[index + 1] = 0x02;
        }

        /// <summary>
        /// Repeats the record type 0x087F little-endian in bytes 0 and 1, sets byte 2 to 1 and
        /// writes the area's rows and columns as 16-bit values from offset 4, returning 12 as the
        /// first free offset.
        /// </summary>
        private int WriteHeader(CellArea ca)
        {
            data[0] = 0x7f;
            data[1] = 0x08;
            data[2] = 0x01;
            Array.Copy(BitConverter.GetBytes(ca.StartRow), 0, data, 4, 2);
            Array.Copy(BitConverter.GetBytes(ca.EndRow), 0, data, 6, 2);
            Array.Copy(BitConverter.GetBytes(ca.StartColumn), 0, data,8,  2);
            Array.Copy(BitConverter.GetBytes(ca.EndColumn), 0, data,10, 2);
            return 12;
        }
        private int WriteHeader()
        {
            data[0] = 0x7f;
            data[1] = 0x08;
            return 12;
        }

    }
}
