/*
 * Builds an 18-byte sheet window record from a WorksheetView, holding option bits, the first
 * visible row and column, the gridline color and two zoom values.
 */
using System;
using System.Text;

namespace Aspose.Cells.Record
{
    internal class Window2Record : BIFFRecord
    {
        internal Window2Record()
        {
            this.Identifier = 0x023E;
            this.Length = 18;
            this.data = new byte[18];
        }

        private void SetRow(int row)
        {
            // Rows above 65535 are stored as 65535, so the value fits the 16-bit field at offset
            // 2.
            if (row > 0xffff)
                row = 0xffff;
            
            Array.Copy(BitConverter.GetBytes((ushort)row), 0, this.data, 2, 2);
        }
        private void SetColumn(int column)
        {
            this.data[4] = (byte)column;
        }

        internal void SetOption(WorksheetView v)
        {
            Array.Copy(BitConverter.GetBytes(v._Window2Option), 0, this.data, 0, 2);
            if (v.IsPageBreakPreview)
            {
                // Page break preview adds 0x08 to byte 1, on top of the stored option bits.
                data[1] |= 0x08;
            }
            SetRow(v._FirstVisibleRow);
            SetColumn(v._FirstVisibleColumn);

            int gridColor = v.GridlineColorIndex;
            // A color index of -1 is written as 0x40. _Zooms[1] goes to offset 10 and _Zooms[0] to
            // 12.
            if (gridColor == -1)
            {
                this.data[6] = 0x40;
            }
            else
            {
                this.data[6] = (byte)gridColor;
            }

            Array.Copy(BitConverter.GetBytes(v._Zooms[1]), 0, this.data, 10, 2);
            Array.Copy(BitConverter.GetBytes(v._Zooms[0]), 0, this.data, 12, 2);
        }
    }
}
