/*
 * Reads and writes the row and column of a cell reference inside BIFF8 formula bytes, with the row
 * as a 16-bit value and the column as one byte. In a flag byte, bit 0x80 marks the row and bit
 * 0x40 marks the column as relative, stored as an offset from a start cell.
 */
using System;

namespace Aspose.Cells.FormulaModel.Formula2003
{
    /// <summary>
    ///     Represents  a formula helper for .xls(BIFF8) formulas.  
    /// </summary>
    internal class XlsFormulaHelper
    {
        internal static int GetRefRow(byte[] data, int offset, int startRow, byte flag)
        {
            if ((flag & 0x80) == 0 )
            {
                return BitConverter.ToUInt16(data, offset);
            }
            else
            {
                // A relative row is an offset from startRow. Sums past 65535 wrap, so 65530
                // plus 10 gives 4.
                int row = BitConverter.ToUInt16(data, offset);
                row += startRow;
                if (65535 < row)
                {
                    row = row - 65535 - 1;
                }
                return row;
            }
        }

        /// <summary>
        /// A relative column wraps past 255, so 250 plus 10 gives 4.
        /// </summary>
        internal static int GetRefColumn(byte[] data, int offset, int startColumn, byte flag)
        {
            if ((flag & 0x40) == 0 )
            {
                return (int)data[offset] & 0x00ff;
            }
            else
            {
                int col = (int)data[offset] & 0x00ff;
                col += startColumn;
                if (255 < col)
                {
                    col = col - 255 - 1;
                }
                return col;
            }
        }

        /// <summary>
        /// This mirrors GetRefColumn by storing a relative column as its distance from currentCol
        /// modulo 256. Column 3 from current column 250 stores 9, which reads back as 3.
        /// </summary>
        internal static void SetRefColumn(byte[] data, int pos, int colIndex, int currentCol, byte flag)
        {
            if ((flag & 0x40) != 0 )
            {
                if (colIndex > currentCol)
                {
                    data[pos] = (byte)(colIndex - currentCol);
                }
                else
                {
                    // Equal columns give 256 here, which the byte cast turns into 0.
                    data[pos] = (byte)(255 - currentCol + colIndex + 1);
                }
            }
            else
            {
                data[pos] = (byte)colIndex;
            }
        }
    }
}
