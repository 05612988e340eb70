/*
 * Parses XLSB revision header records into a RevisionLogCollection. Read pulls record ids in a
 * loop and hands each recognised record to a parser; the parsers read the payload through the
 * shared binaryReader and recordData fields. The info record fills collection-wide properties.
 * Each header record appends a new RevisionLog carrying a filled RevisionHeader.
 */
using Aspose.Cells.Revisions;
using System;

namespace Aspose.Cells.OpenXLSB
{
    class XlsbRevisionHeaderReader
    {
        RevisionLogCollection _logs;
        Int32 id;
        Byte[] recordData;
        XlsbBinaryReader binaryReader;

        internal XlsbRevisionHeaderReader(RevisionLogCollection logs)
        {
            this._logs = logs;
        }
        /// <summary>
        /// Must run before the private parsers, which read from the reader stored here; the loop
        /// returns only on id 0x193, and no parser handles ids other than 0x18E and 0x19B.
        /// </summary>
        internal void Read(XlsbBinaryReader binaryReader)
        {
            this.binaryReader = binaryReader;
            while (true)
            {
                this.id = binaryReader.ReadRecordId();
                switch (id)
                {
                    case 0x18E://BrtBeginRevisionHeaders, BrtBeginRevisionHeaders representing the revision header collection and its properties.
                        this.ReadBrtInfo();
                        break;
                    case 0x19B:
                        this.ReadBrtRRHeader();
                        break;
                    case 0x193: //BrtEndRevisionHeaders
                        return;

                    default:
                        break;

                }
            }
        }
        /// <summary>
        /// Needs at least 46 bytes, with fields at fixed offsets 0, 2, 18, 34, 38, 42 and 44; a
        /// shorter record makes Array.Copy or BitConverter throw.
        /// </summary>
        private void ReadBrtInfo()
        {
            recordData = binaryReader.ReadRecordData();
            Int32 offset = 0;

            // When bit 0x02 is clear, the collection's existing value is left unchanged.
            if( (recordData[offset] & 0x02) != 0)
                _logs.m_DiskRevisions = true;
            offset = 2;
            _logs.m_Guid = new Byte[16];
            Array.Copy(recordData, offset, _logs.m_Guid, 0, 16);
            offset += 16;

            _logs.m_LastGuid = new Byte[16];
            Array.Copy(recordData, offset, _logs.m_LastGuid, 0, 16);
            offset += 16;

            _logs.m_RevisionId = BitConverter.ToInt32(recordData, offset);
            offset += 4;

            _logs.m_Version = BitConverter.ToInt32(recordData, offset);
            offset += 4;

            // A clear bit 0x01 means history is kept, so the test is inverted.
            _logs.m_KeepChangeHistory = ((recordData[offset] & 0x01) == 0);
            _logs.m_protected = ((recordData[offset] & 0x02) != 0);
            offset += 2;

            _logs.m_PreserveHistory = BitConverter.ToInt16(recordData, offset);
        }

        /// <summary>
        /// Reads a 16-bit year at offset and single bytes at offset+2 to offset+6, inside the 8
        /// bytes the caller reserves; the DateTime constructor throws ArgumentOutOfRangeException
        /// if the values are out of range.
        /// </summary>
        internal static DateTime ReadDateTime(Byte[] data, int offset)
        {
            Int16 wYear = BitConverter.ToInt16(data, offset);
            Byte wMonth = data[offset + 2];
            Byte dayOfWeek = data[offset + 3];
            Byte wDay = data[offset + 4];
            Byte wHour = data[offset + 5];
            Byte wMinute = data[offset + 6];

            return new DateTime(wYear, wMonth, dayOfWeek, wDay, wHour, wMinute);
        }
        /// <summary>
        /// The log joins the collection before its header is parsed; the fixed fields end at 48,
        /// and variable-length data follows.
        /// </summary>
        private void ReadBrtRRHeader()
        {
            RevisionLog log = new RevisionLog(_logs);
            _logs.Add(log);

            RevisionHeader header = new RevisionHeader();
            log._Header = header;

            recordData = binaryReader.ReadRecordData();
            Int32 offset = 14;

            header.m_Guid = new Byte[16];
            Array.Copy(recordData, offset, header.m_Guid, 0, 16);
            offset += 16;

            header.m_DateTime = ReadDateTime(recordData, offset);
            offset += 8;

            header.m_MaxTabId = BitConverter.ToInt16(recordData, offset);
            offset += 2;

            header.m_MinRevisionId = BitConverter.ToInt32(recordData, offset);
            offset += 4;

            header.m_MaxRevisionId = BitConverter.ToInt32(recordData, offset);
            offset += 4;

            header.m_UserName = XlsbHelper.ReadString(recordData, offset);
            // Each string takes a 4-byte length plus two bytes per character, so a 3-character
            // name advances 10 bytes and a null one advances 4.
            offset += 4 + (header.m_UserName == null ? 0 : header.m_UserName.Length * 2);

            header.RId = XlsbHelper.ReadString(recordData, offset);
            offset += 4 + (header.RId == null ? 0 : header.RId.Length * 2);


            int arrayLength = BitConverter.ToInt32(recordData, offset);
            offset += 4;
            // A zero or negative count leaves the array unassigned.
            if (arrayLength > 0)
            {
                // Rejects counts that the remaining bytes cannot hold before allocating; with 10
                // bytes left, at most 5 two-byte entries pass.
                if (arrayLength > (recordData.Length - offset) / 2)
                    throw new ArgumentException("Invalid revision header record.");
                header.m_TabIdMap = new int[arrayLength];
                for (int i = 0; i < arrayLength; i++)
                {
                    header.m_TabIdMap[i] = BitConverter.ToUInt16(recordData, offset);
                    offset += 2;
                }
            }

            arrayLength = BitConverter.ToInt32(recordData, offset);
            offset += 4;
            if (arrayLength > 0)
            {
                // The same check for 4-byte entries: 10 bytes left allows at most 2.
                if (arrayLength > (recordData.Length - offset) / 4)
                    throw new ArgumentException("Invalid revision header record.");
                header.m_ReviewedList = new int[arrayLength];
                for (int i = 0; i < arrayLength; i++)
                {
                    header.m_ReviewedList[i] = BitConverter.ToInt32(recordData, offset);
                    offset += 4;
                }
            }
        }
    }
}
