/*
 * Builds formula records and small fixed-layout records for a workbook's sheets. On each call
 * workbook.cisy() chooses between a FormulaCompiler and a ksf, both created once in the
 * constructor, or between a 15-byte and a 7-byte layout.
 */
using System;
using System.Text;
using System.ComponentModel;

namespace Aspose.Cells
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    internal sealed class WorksheetRecordWriter
    {
        [FieldFlag]
        Workbook workbook;
        ksf legacyCompiler;
        FormulaCompiler compiler;

        internal WorksheetRecordWriter(WorksheetCollection sheets)
        {
            workbook = sheets.cjet();
            legacyCompiler = new ksf(sheets);
            compiler = new FormulaCompiler(sheets);
        }

        /// <summary>
        /// Packs three booleans into bits 1, 2 and 4; for example, true, false, true gives 5.
        /// </summary>
        internal static int BuildFlags(bool first, bool second, bool third)
        {
            int flags = 0;
            if (first == true)
            {
                flags |= 1;
            }

            if (second == true)
            {
                flags |= 2;
            }

            if (third == true)
            {
                flags |= 4;
            }

            return flags;
        }

        internal byte[] BuildRecord(FormulaNode2 node, WorksheetCollection sheets, int firstRow, int firstColumn, int lastRow, int lastColumn, ValueKind6 kind, ParseOptions options, bool @as)
        {
            if (workbook.cisy())
            {
                // The range overload of aafj runs on the shared compiler before the node overload,
                // whose bytes are returned; the ksf branch keeps the same order.
                FormulaCompiler current = compiler;
                current.aafj(firstRow, firstColumn, lastRow, lastColumn);

                return current.aafj(node, kind, options, @as);
            }
            else
            {
                ksf legacy = legacyCompiler;
                legacy.aafj(firstRow, firstColumn, lastRow, lastColumn);

                return legacy.aafj(node, kind, options, @as);
            }
        }

        internal byte[] BuildSimpleRecord(byte kind, int index, int count)
        {
            if (workbook.cisy())
            {
                // index fills bytes 5 to 8, and count supplies only the first two of its four
                // BitConverter bytes, at 9 and 10. Bytes 1 to 3 and 11 to 14 stay zero.
                byte[] record = new byte[15];

                record[0] = 7;
                record[4] = kind;
                Array.Copy(BitConverter.GetBytes(index), 0, record, 5, 4);
                Array.Copy(BitConverter.GetBytes(count), 0, record, 9, 2);
                return record;
            }
            else
            {
                // Here index keeps only its first two BitConverter bytes, and count is cast to a
                // byte, so 300 is stored as 44.
                byte[] record = new byte[7];

                record[0] = 5;
                record[2] = kind;
                Array.Copy(BitConverter.GetBytes(index), 0, record, 3, 2);
                record[5] = (byte)count;
                return record;
            }
        }
    }
}
