/*
 * Writes a query table entry as binary records in a fixed nesting order, and 448 closes it, which
 * is the same id the reader stops on. A kept 3072 record is written first, wrapped between records
 * 37 and 38. A begin record follows, with field and deleted-name blocks only when the table has
 * fields.
 */
using System.IO;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Xml;
using Aspose.Cells.Zip;

namespace Aspose.Cells.OpenXLSB
{
    internal class XlsbQueryTableWriter : XlsbEntryWriter
    {
        private QueryTable _queryTable;

        internal XlsbQueryTableWriter(QueryTable queryTable)
        {
            _queryTable = queryTable;
        }

        /// <summary>
        /// Writes nothing unless a record was kept while reading; the 37 record carries a fixed
        /// six-byte payload.
        /// </summary>
        private void WriteKeepData(Stream stream)
        {
            if (_queryTable.keepRecord3072 == null) return;
            var record = new XlsbRecord(37);
            record.data = new byte[6];
            record.data[0] = 1;
            record.data[2] = 5;
            record.data[3] = 17;
            record.data[5] = 128;
            record.WriteRecord(stream);
            _queryTable.keepRecord3072.WriteRecord(stream);
            var endRecord = new XlsbRecord(38);
            endRecord.WriteRecord(stream);
        }

        internal override void Write(ZipOutputStream stream)
        {
            PalXmlStreamUtil.InitEntry(EntryName, stream);
            WriteKeepData(stream);
            var brtBeginQSIRecord = new BrtBeginQSIRecord(_queryTable);
            brtBeginQSIRecord.WriteRecord((Stream)stream);
            // The deleted-name block is nested inside this check, so a table that has deleted
            // names but no fields writes neither block.
            if (_queryTable._queryTableFields != null && _queryTable._queryTableFields.Count > 0)
            {
                var brtBeginQSIRRecord = new BrtBeginQSIRRecord(_queryTable);
                brtBeginQSIRRecord.WriteRecord((Stream)stream);
                if (_queryTable._queryTableFields != null && _queryTable._queryTableFields.Count > 0)
                {
                    // The field count comes before the list; with three fields, the count 3 is
                    // followed by three QSIF/458 pairs and then 456.
                    XlsbRecord.WriteBeginCountRecord(455, _queryTable._queryTableFields.Count, 4, stream);
                    for (var i = 0; i < _queryTable._queryTableFields.Count; i++)
                    {
                        var field = _queryTable._queryTableFields[i];
                        var brtBeginQSIFRecord = new BrtBeginQSIFRecord(field);
                        brtBeginQSIFRecord.WriteRecord((Stream)stream);
                        XlsbRecord.WriteHeaderRecord(458, stream);
                    }

                    XlsbRecord.WriteHeaderRecord(456, stream);
                }

                if (_queryTable._queryTableDeletedFields != null && _queryTable._queryTableDeletedFields.Count > 0)
                {
                    // Same pattern as the field list: a count, one record and a 454 closer for
                    // each name, then 452.
                    XlsbRecord.WriteBeginCountRecord(451, _queryTable._queryTableDeletedFields.Count, 4, stream);
                    for (var j = 0; j < _queryTable._queryTableDeletedFields.Count; j++)
                    {
                        var deletedField = _queryTable._queryTableDeletedFields[j];
                        var brtBeginDeletedRecord = new BrtBeginDeletedRecord(deletedField);
                        brtBeginDeletedRecord.WriteRecord((Stream)stream);
                        XlsbRecord.WriteHeaderRecord(454, stream);
                    }

                    XlsbRecord.WriteHeaderRecord(452, stream);
                }

                // Closes the block opened by the BrtBeginQSIRRecord above.
                XlsbRecord.WriteHeaderRecord(450, stream);
            }

            XlsbRecord.WriteHeaderRecord(448, stream);
        }
    }
}
