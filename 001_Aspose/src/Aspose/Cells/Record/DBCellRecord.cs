/*
 * Writes record 0xD7, listing the stream offsets given through PositionList relative to where this
 * record starts. The start position is captured inside WriteRecord, so StartPosition means
 * something only after writing. PositionList must be set before WriteRecord runs.
 */
using System.Collections;
using Aspose.Cells.Xls;

namespace Aspose.Cells.Record
{
    internal class DBCellRecord : BIFFRecord
    {
        private ArrayList positionList;
        private long dbCellStartPosition;
        internal DBCellRecord()
        {
            Identifier = 0xD7;
        }

        internal long StartPosition
        {
            get
            {
                return dbCellStartPosition;
            }
        }
        /// <summary>
        /// List of the file offsets of each row (includes empty rows)
        /// </summary>
        internal ArrayList PositionList
        {
            set { positionList = value; }
        }

        internal override void WriteRecord(DataOutStream stream)
        {
            dbCellStartPosition = stream.GetCurStreamPos();
            if (positionList.Count > 0)
            {
                // With n entries the loop emits 4 bytes for the first and 2 bytes for each entry
                // from the third on, which gives 4 + 2(n - 2) = 2n bytes when n is 2 or more.
                // Entries must be boxed uint, because the unboxing cast needs that exact type.
                Length = (short)(2 * positionList.Count);
                stream.WriteShort(Identifier);
                stream.WriteShort(Length);

                for (int i = 0, size = positionList.Count; i < size; i++)
                {
                    uint pos = (uint)positionList[i];
                    // The first entry is stored as the distance back from this record to it. The
                    // second entry is skipped, and each later one is stored as a 16-bit difference
                    // from the entry before it.
                    if (i == 0) stream.WriteUInt((uint)dbCellStartPosition - pos);
                    else if (i > 1) stream.WriteUShort((ushort)(pos - (uint)positionList[i - 1]));
                }
            }
            else
            {
                // An empty list still yields a record, with a 4-byte zero body.
                stream.WriteShort(Identifier);
                stream.WriteShort(4);
                stream.WriteInt(0);
            }
        }
    }
}
