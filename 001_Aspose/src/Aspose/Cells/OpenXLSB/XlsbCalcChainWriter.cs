/*
 * Writes one zip entry describing a single formula cell: a 0x0210 header record, a 15-byte record
 * holding two fixed leading bytes, the sheet tab id, the cell's row and column, and a flag byte
 * that is 0x09 for array formulas and 0x01 otherwise, then a 0x0211 header record.
 */
using Aspose.Cells.FormulaModel;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Xml;
using Aspose.Cells.Zip;
using Aspose.Cells.OpenXLSB.Record;

using System;

namespace Aspose.Cells.OpenXLSB
{
    class XlsbCalcChainWriter : XlsbEntryWriter
    {
        int tabId;
        Aspose.Cells.FormulaModel.FormulaCell FC;

        internal XlsbCalcChainWriter(int tabId, FormulaCell fc)
        {
            this.tabId = tabId;
            this.FC = fc;
        }

        internal override void Write(ZipOutputStream stream)
        {
            PalXmlStreamUtil.InitEntry(this.EntryName, stream);

            XlsbRecord.WriteHeaderRecord(0x0210, stream);
            byte[] buffer = new byte[15];
            buffer[0] = 0x3f;
            buffer[1] = 0x0d;

            int pos = 2;

            Array.Copy(BitConverter.GetBytes(tabId), 0, buffer, pos, 4);
            pos += 4;

            Array.Copy(BitConverter.GetBytes(FC.CellRow), 0, buffer, pos, 4);
            pos += 4;

            // Only two column bytes are copied, but the field spans four, so the flag lands at
            // offset 14, the last byte of the buffer.
            Array.Copy(BitConverter.GetBytes(FC.CellColumn), 0, buffer, pos, 2);
            pos += 4;

            buffer[pos] = 0x01;
            if (FC.IsInArrayFormula)
            {
                buffer[pos] = 0x09;
            }

            stream.Write(buffer, 0, buffer.Length);
            XlsbRecord.WriteHeaderRecord(0x0211, stream);
        }
    }
}
