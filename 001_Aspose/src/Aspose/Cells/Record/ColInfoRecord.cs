/*
 * Builds the 12-byte BIFF record 0x007D describing a column range; SetColumn allocates and fills
 * the payload, so it must run before the record is written.
 */
using System;
using Aspose.Cells.CellsSs;

namespace Aspose.Cells.Record
{
    internal class ColInfoRecord:BIFFRecord
    {
        internal ColInfoRecord()
        {
            Identifier = 0x007D;
            Length = 12;
        }

        /// <summary>
        /// Writes first and last column, then the width, clamped to 255 and stored in 1/256 units
        /// plus constValue and rounded; below 1, constValue is scaled with the width instead. For
        /// example, width 10 with constValue 5 gives 2565, and width 0.5 gives 131. An XFIndex of
        /// -1 is written as 15. Byte 8 holds hidden 0x01, fixed width 0x02 and best fit 0x04, and
        /// byte 9 holds the outline level with 0x10 for collapsed.
        /// </summary>
        internal void SetColumn(Column column, int charWidth, int constValue, int startCol, int endCol)
        {
            data = new byte[Length];
            Array.Copy(BitConverter.GetBytes(startCol), 0, data, 0, 2);
            Array.Copy(BitConverter.GetBytes(endCol), 0, data, 2, 2);
            double width = column.Width;
            if (width > 255)
            {
                width = 255;
            }
            int w=0;
            if (width>=1)
                w= (ushort)(width * 256 + constValue+0.5);
            else
            {
                w = (ushort)(width * (256 + constValue)+0.5);
            }
            
            Array.Copy(BitConverter.GetBytes(w), 0, data, 4, 2);
            int index = 15;
            if (column.XFIndex == -1)
                index = 15;
            else
                index = column.XFIndex;
            Array.Copy(BitConverter.GetBytes(index), 0, data, 6, 2); 
            byte option = 0;
            if (column.IsHidden)
                option |= 0x01;
            if (!column.IsAutoWidth)
                option |= 0x02;
            if (column.IsBestFit)
                option |= 0x04;
            data[8] = option;
            option = column.OutlineLevel;
            if (column.IsCollapsed)
                option |= 0x10;
            data[9] = option;
        }

    }
}
