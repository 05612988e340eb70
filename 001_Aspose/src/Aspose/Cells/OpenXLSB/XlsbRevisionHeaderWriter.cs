/*
 * Writes the revision headers entry: it opens the entry, writes an info record built from the
 * whole collection, then one header record per RevisionLog in enumeration order, and finally
 * record 403.
 */
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Revisions;
using Aspose.Cells.Xml;
using Aspose.Cells.Zip;

namespace Aspose.Cells.OpenXLSB
{
    class XlsbRevisionHeaderWriter : XlsbEntryWriter
    {
        RevisionLogCollection _revisionLogs;

        internal XlsbRevisionHeaderWriter(RevisionLogCollection revisionLogs)
        {
            this._revisionLogs = revisionLogs;
        }

        internal override int WritePriority => 91;

        internal override void Write(ZipOutputStream stream)
        {
            PalXmlStreamUtil.InitEntry(EntryName, stream);
            XlsbBrtInfoRecord record0 = new XlsbBrtInfoRecord(_revisionLogs);
            record0.WriteRecord(stream);

            foreach (RevisionLog log in _revisionLogs)
            {
                XlsbBrtRRHeaderRecord record = new XlsbBrtRRHeaderRecord(log);
                record.WriteRecord(stream);
            }

            // 403 is 0x193, the id at which the reader's loop returns, so it must come last.
            XlsbRecord.WriteHeaderRecord(403, stream);
        }
    }
}
