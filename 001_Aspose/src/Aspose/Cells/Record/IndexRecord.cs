/*
 * Writes an index record straight to the stream instead of through data. The body is 16 bytes: two
 * reserved words around the row bounds. One 4-byte slot per DBCellCount follows, all left zero
 * here. Callers set FirstRow, LastRow and DBCellCount before WriteRecord, which adds the slots to
 * Length.
 */
using Aspose.Cells.Xls;

namespace Aspose.Cells.Record
{
	internal class IndexRecord : BIFFRecord
	{
		int reserved;
		int firstRow;
		int lastRow;		
		int dbCellCount;		

		internal IndexRecord()
		{
			reserved = 0;
			Identifier = XlsRecordConstants.TYPE_INDEX;
			firstRow = 0;
			lastRow = 0;
			Length = 16;
		}
		
        #region new feature export 2007-11-2
        internal ushort FirstRow
        {
            get { return (ushort)firstRow; }
            set { firstRow = value; }
        }

        /// <summary>
        /// Stored as one past the last row, with 0xFFFF mapping to a stored 0 and back. Example:
        /// setting 9 stores and writes 10, and reading gives 9.
        /// </summary>
        internal ushort LastRow
        {
            get 
            {
                if (lastRow == 0) return 0xFFFF;
                return (ushort)(lastRow - 1);
            }
            set 
            {
                if (value == 0xFFFF) lastRow = 0;
                else lastRow = value + 1; 
            }
        }

		internal int DBCellCount
		{
			get {return dbCellCount;}
			set 
            {
                dbCellCount = value;
            }
		}


        internal override void WriteRecord(DataOutStream outStream)
        {
            Length = (short)(Length + dbCellCount * 4);
            outStream.WriteShort(Identifier);
            outStream.WriteShort(Length);
            outStream.WriteInt(reserved);
            outStream.WriteInt(firstRow);
            outStream.WriteInt(lastRow);
            outStream.WriteInt(reserved);
            // With a zero count nothing follows the 16-byte body.
            if (DBCellCount != 0)
            {
                data = new byte[dbCellCount * 4];
                outStream.WriteData(data);
            }
        }
        #endregion
	}
}
