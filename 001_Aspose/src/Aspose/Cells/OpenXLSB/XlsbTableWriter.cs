/*
 * Writes one ListObject as an XLSB table part in this order: begin table, optional autofilter,
 * columns, style, extension list and table end. Each column sits between its own begin and end
 * records. Formula and XML property records are written only when the column holds them. These are
 * the records XlsbTableReader dispatches on.
 */
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Tables;
using Aspose.Cells.Utility;
using Aspose.Cells.Xml;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Zip;

namespace Aspose.Cells.OpenXLSB
{
    class XlsbTableWriter : XlsbEntryWriter
    {
        /// <summary>
        /// OpenXLSBListObject.
        /// </summary>
        private ListObject table;
        internal XlsbTableWriter(ListObject table)
        {
            this.table = table;
        }

        internal override void Write(ZipOutputStream stream)
        {
            Aspose.Cells.Xml.PalXmlStreamUtil.InitEntry(this.EntryName, stream);
            //begin table
            XlsbBeginTableRecord beginTable = new XlsbBeginTableRecord(table);
            beginTable.WriteRecord(stream);

            //autofilter or not.
            if (table.HasAutoFilter)
            {
                // Autofilter records are written only when the table has an autofilter; the
                // worksheet writer encodes them.
                XlsbWorksheetWriter.WriteAutoFilter(table.GetInternalAutoFilter(), stream);
            }

            //tablecolumns.
            WriteTableColumns(stream);

            //table style.
            WriteTableStyleInfo(stream);

            WriteExtLst(stream);

            //End table
            XlsbRecord endTable = new XlsbRecord(Record.XlsbTable.XlsbRtTableEnd);
            endTable.WriteRecord(stream);
        }

        // writer for extLst fileds and alt texts that defined in xlsbtable file
        private void WriteExtLst(Stream stream)
        {
            // The extension list is written only when there is alternative text or a description,
            // so tables without either carry no extension records.
            if (string.IsNullOrEmpty(table.AlternativeText) && string.IsNullOrEmpty(table.AlternativeDescription)) {
            }
            else
            {
                // Opens the extension block, writes the BrtList14 record inside it, and closes it
                // with the extension end record.
                XlsbRecord.WriteBeginCountRecord(Record.XlsbTable.XlsbBeginExtList, 0xe02, 4, stream);
                this.WriteBrtList14(stream);
                XlsbRecord.WriteHeaderRecord(Record.XlsbTable.XlsbRtEndExt, stream);
            }
        }

        private void WriteBrtList14(Stream stream)
        {
            // Same test as in WriteExtLst, so this method writes nothing when called alone for a
            // table with no alt text.
            if (string.IsNullOrEmpty(table.AlternativeText) && string.IsNullOrEmpty(table.AlternativeDescription))
            {
            } else
            {
                BrtList14Record record = new BrtList14Record(table);
                record.WriteRecord(stream);
            }
        }
        
        private void WriteTableColumns(Stream stream)
        {
            int count = table.ListColumns.Count;
            // The column count goes into the begin record, then the columns follow in list order,
            // so their positions on read match the indexes here.
            XlsbRecord record = new XlsbRecord(Record.XlsbTable.XlsbRtTABLECOLUMNs, count);
            record.WriteRecord(stream);
            for (int i = 0; i < count; ++i)
            {
                ListColumn col = table.ListColumns[i];
                this.WriteTableColumn(col, stream);
            }
            record = new XlsbRecord(Record.XlsbTable.XlsbRtTABLECOLUMNs_END);
            record.WriteRecord(stream);
        }

        private void WriteTableColumn(ListColumn col, Stream stream)
        {
            // Each child record is optional and is written only when the column holds that value;
            // the column end record closes the group.
            XlsbBeginTableColRecord beginCol = new XlsbBeginTableColRecord(col);
            beginCol.WriteRecord(stream);
            //constant formula.
            if (col.BinaryCalculatedColumnFormula != null)
            {
                XlsbTableCCFmlaRecord tableCCFml = new XlsbTableCCFmlaRecord(col);
                tableCCFml.WriteRecord(stream);
            }
            //TR formula
            if (col.BinaryTotalFormula != null)
            {
                XlsbTableTRFmlaRecord trRecord = new XlsbTableTRFmlaRecord(col);
                trRecord.WriteRecord(stream);
            }
            //write xmlcolumnproperty BrtBeginListXmlCPr
            if (col.Property != null)
            {
                // The XML property record gets its own end record before the column end record.
                BrtBeginListXmlCPrRecord beginCPr = new BrtBeginListXmlCPrRecord(col.Property);
                beginCPr.WriteRecord(stream);
                XlsbRecord.WriteHeaderRecord(Record.XlsbTable.XlsbBrtEndListXmlCPr, stream);
            }
            XlsbRecord endCol = new XlsbRecord(Record.XlsbTable.XlsbRtTABLECOLUMN_END);
            endCol.WriteRecord(stream);
        }


        private void WriteTableStyleInfo(Stream stream)
        {
            // The style flags and style name come from the table through the style client record.
            XlsbTableStyleClientRecord styleInfo = new XlsbTableStyleClientRecord(table);
            styleInfo.WriteRecord(stream);
        }

    }
}
