/*
 * Builds row header records (identifier 0). SetDefaultRow writes a 21-byte form with fixed values,
 * and SetRow writes a 25-byte form from a row's properties. Both put the row index at 0, a 4-byte
 * value at 4 and the height in 2 bytes at 8. The column span goes as two 4-byte integers at the
 * end.
 */
using Aspose.Cells.CellsSs;
using System;
using System.Text;

namespace Aspose.Cells.OpenXLSB.Record
{
    class XlsbRowRecord : XlsbRecord
    {
        internal XlsbRowRecord()
        {
            identifier = 0;
        }
        internal void SetDefaultRow(int rowIndex, int rowHeight, int startColumn, int endColumn)
        {
            this.data = new byte[21];
            Array.Copy(BitConverter.GetBytes(rowIndex), 0, this.data, 0, 4);
            // The slot that SetRow fills with xfIndex gets the constant 15 here.
            Array.Copy(BitConverter.GetBytes(15), 0, this.data, 4, 4);
            // Only the first two bytes of rowHeight are kept, and bytes 10 to 12 stay zero.
            Array.Copy(BitConverter.GetBytes(rowHeight), 0, this.data, 8, 2);
            Array.Copy(BitConverter.GetBytes(startColumn), 0, this.data, 13, 4);
            Array.Copy(BitConverter.GetBytes(endColumn), 0, this.data, 17, 4);
           
        }

        internal void SetRow(AbstractRow row, int startColumn, int endColumn, int xfIndex)
        {
            this.data = new byte[25];
            RowProperties prop = row.ToRowProperties(new RowProperties(), 15);
            Array.Copy(BitConverter.GetBytes(prop.RowIndex), 0, this.data, 0, 4);
            Array.Copy(BitConverter.GetBytes(xfIndex), 0, this.data, 4, 4);
            Array.Copy(BitConverter.GetBytes(prop.RawHeight), 0, this.data, 8, 2);
            // The outline level fills the low bits. For example, level 2 with hidden and explicit
            // set gives 2 | 0x10 | 0x40 = 0x52.
            byte fFlag = prop.RowOutlineLevel;
            if (prop.IsRowCollapsed) fFlag |= 1 << 3;//0x8
            if (prop.IsRowHidden) fFlag |= 1 << 4;//0X10
            if (!prop.IsRowHeightMatched) fFlag |= 1 << 5;//0x20

            if (prop.IsRowExplicit) fFlag |= 1 << 6;//0x40
            this.data[11] = fFlag;
            // A 4-byte value of 1 precedes the single column span written at 17 and 21.
            Array.Copy(BitConverter.GetBytes(1), 0, this.data, 13, 4);
            Array.Copy(BitConverter.GetBytes(startColumn), 0, this.data, 17, 4);
            Array.Copy(BitConverter.GetBytes(endColumn), 0, this.data, 21, 4);
        }
    }
}
