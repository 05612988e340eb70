/*
 * Builds the body of BIFF record 0xE5: a 16-bit area count followed by 8 bytes per merged area.
 * Each entry holds first and last row as two bytes each, then first and last column, each in the
 * low byte of a two-byte slot.
 */
namespace Aspose.Cells.Record
{
    class MergeCellsRecord : BIFFRecord
    {
        internal MergeCellsRecord(MergedCellsCollection areaList)
        {
            Identifier = 0xe5;
            // Two count bytes plus eight per area; for example, 3 areas give 26.
            Length = (short)(areaList.Count * 8 + 2);
            data = new byte[Length];
            // Copies the low two bytes of the count into offsets 0 and 1.
            System.Array.Copy(System.BitConverter.GetBytes((short)areaList.Count), (System.Array)data, 2);
            for (int i = 0; i < areaList.Count; i++)
            {
                CellArea area = (CellArea)areaList[i];
                //First row number
                System.Array.Copy(System.BitConverter.GetBytes((ushort)area.StartRow), 0, data, 8 * i + 2, 2);
                //Last row number
                System.Array.Copy(System.BitConverter.GetBytes((ushort)area.EndRow), 0, data, 8 * i + 4, 2);
                //First column number
                data[8 * i + 6] = (byte)area.StartColumn;
                //Last column number
                data[8 * i + 8] = (byte)area.EndColumn;
            }
        }

        /// <summary>
        /// Writes only areas from startIndex up to but not including endIndex, placing them from
        /// the start of the body. For example, 1024 to 2048 writes 1024 entries, 8194 bytes.
        /// </summary>
        internal MergeCellsRecord(MergedCellsCollection areaList, int startIndex, int endIndex)
        {
            Identifier = 0xe5;
            Length = (short)((endIndex - startIndex) * 8 + 2);
            data = new byte[Length];
            System.Array.Copy(System.BitConverter.GetBytes((short)(endIndex - startIndex)), (System.Array)data, 2);
            for (int i = startIndex; i < endIndex; i++)
            {
                CellArea area = (CellArea)areaList[i];
                //First row number
                System.Array.Copy(System.BitConverter.GetBytes((ushort)area.StartRow), 0, data, 8 * (i - startIndex) + 2, 2);
                //Last row number
                System.Array.Copy(System.BitConverter.GetBytes((ushort)area.EndRow), 0, data, 8 * (i - startIndex) + 4, 2);
                //First column number
                data[8 * (i - startIndex) + 6] = (byte)area.StartColumn;
                //Last column number
                data[8 * (i - startIndex) + 8] = (byte)area.EndColumn;
            }
        }
    }
}
