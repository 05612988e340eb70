/*
 * Writes the revision user list as one zip entry: a begin record carrying the user count, a 0x0191
 * header, one user record per RevisionUser in collection order, and a 0x0193 closing header, the
 * same ids the user-names reader recognizes.
 */
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Revisions;
using Aspose.Cells.Xml;
using Aspose.Cells.Zip;


namespace Aspose.Cells.OpenXLSB
{
    class XlsbRevisionUserWriter : XlsbEntryWriter
    {
        private Aspose.Cells.Revisions.RevisionLogCollection _revisionLogs;

        internal XlsbRevisionUserWriter(RevisionLogCollection revisionLogs)
        {
            this._revisionLogs = revisionLogs;
        }

        internal override int WritePriority
        {
            get { return 91; }
        }

        internal override void Write(ZipOutputStream stream)
        {
            // With no user list, no entry is started at all, rather than an empty one.
            if (this._revisionLogs.m_Users == null)
                return;

            PalXmlStreamUtil.InitEntry(this.EntryName, stream);

            XlsbRecord.WriteBeginCountRecord(0x018F, this._revisionLogs.m_Users.Count, 2, stream);
            XlsbRecord.WriteHeaderRecord(0x0191, stream);
            foreach (RevisionUser user in this._revisionLogs.m_Users)
            {
                XlsbBrtUserRecord brt = new XlsbBrtUserRecord(user);
                brt.WriteRecord(stream);
            }
            XlsbRecord.WriteHeaderRecord(0x0193, stream);
        }
    }
}
