/*
 * Writes record 0x200 straight to the stream from four stored bounds, without using data.
 * SetDimensions must run first, or zeros are written.
 */
using Aspose.Cells.Xls;

namespace Aspose.Cells.Record
{
    //"The DIMENSIONS record specifies the minimum and maximum indexes of used rows and columns 
    //in the worksheet."
    internal class DimensionsRecord : BIFFRecord
    {


        internal DimensionsRecord()
        {
            Identifier = 0x200;
            Length = 14;
        }

        private int startRow;
        private int endRow;
        private ushort startColumn;
        private ushort endColumn;

        /// <summary>
        /// Start bounds are kept as given, while end bounds are stored plus one. Example: rows 0-9
        /// and columns 0-3 are written as 0, 10, 0, 4. An endColumn of 65535 wraps to 0 through the
        /// ushort cast.
        /// </summary>
        internal void SetDimensions(int startRow, int endRow, ushort startColumn, ushort endColumn)
        {
            this.startRow = startRow;
            this.endRow = endRow + 1;
            this.startColumn = startColumn;
            this.endColumn = (ushort)(endColumn + 1);
        }

        internal override void WriteRecord(DataOutStream stream)
        {
            // The 14 body bytes are two 4-byte rows, two 2-byte columns and a trailing 2-byte
            // zero.
            stream.WriteShort(Identifier);
            stream.WriteShort(Length);
            stream.WriteInt(startRow);
            stream.WriteInt(endRow);
            stream.WriteUShort(startColumn);
            stream.WriteUShort(endColumn);
            stream.WriteUShort(0);

        }
    }
}
