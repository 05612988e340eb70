/*
 * Writes the 16-byte body describing a formula-cell table: the formula range, an option byte and
 * one or two input cells, all copied from a FormulaCellTable in the constructor.
 */
using System;
using System.Text;

using Aspose.Cells.Xls;
using Aspose.Cells.Utility;
using Aspose.Cells.Crypto;
using Aspose.Cells.Errors;
using Aspose.Cells.Internal.Core;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal.Utility;
using Aspose.Cells.Services;
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Charts;

namespace Aspose.Cells.Record
{
    /// <summary>
    /// Summary description for TableRecord.
    /// </summary>
    internal class TableRecord : BIFFRecord
    {
        internal TableRecord(FormulaCellTable table)
        {
            Identifier = 0x236;
            data = new byte[16];
            Length = 16;
            // Rows go in as two-byte values at bytes 0-3, columns as one byte each at bytes 4-5,
            // and the table's option byte at 6; byte 7 stays zero.
            CellArea cellArea = table.FormulaRange;
            Array.Copy(BitConverter.GetBytes((ushort)cellArea.StartRow), 0, data, 0, 2);
            Array.Copy(BitConverter.GetBytes((ushort)cellArea.EndRow), 0, data, 2, 2);
            data[4] = (byte)cellArea.StartColumn;
            data[5] = (byte)cellArea.EndColumn;
            data[6] = table.TableOption;
            // A two-input table writes the row-input cell at bytes 8-11 and the column-input cell
            // at 12-15. A one-input table writes only its single cell, row input or column input,
            // at 8-11 and leaves 12-15 zero.
            if (table.TwoInput)
            {
                Array.Copy(BitConverter.GetBytes((ushort)table.RowOfRow), 0, data, 8, 2);
                Array.Copy(BitConverter.GetBytes((ushort)table.ColumnOfRow), 0, data, 10, 2);
                Array.Copy(BitConverter.GetBytes((ushort)table.RowOfColumn), 0, data, 12, 2);
                Array.Copy(BitConverter.GetBytes((ushort)table.ColumnOfColumn), 0, data, 14, 2);
            }
            else if (table.IsRowInputed)
            {
                Array.Copy(BitConverter.GetBytes((ushort)table.RowOfRow), 0, data, 8, 2);
                Array.Copy(BitConverter.GetBytes((ushort)table.ColumnOfRow), 0, data, 10, 2);
            }
            else
            {
                Array.Copy(BitConverter.GetBytes((ushort)table.RowOfColumn), 0, data, 8, 2);
                Array.Copy(BitConverter.GetBytes((ushort)table.ColumnOfColumn), 0, data, 10, 2);
            }
        }
    }
}
