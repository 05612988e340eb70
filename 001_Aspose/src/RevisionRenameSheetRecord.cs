/*
 * Builds the record with code 413 for a renamed-sheet revision: a RevisionRecord header, then
 * chnn, then chnm, each written as a string that may be empty.
 */
using Aspose.Cells;
using Aspose.Cells.Revisions;

internal sealed class RevisionRenameSheetRecord : RecordBase
{
    [FieldFlag]
    private Workbook workbook;

    [FieldFlag]
    private RevisionRenameSheet revision;

    internal RevisionRenameSheetRecord(RevisionRenameSheet revision, Workbook workbook)
        : base()
    {
        this.syh = 413;
        this.workbook = workbook;
        this.revision = revision;
        this.BuildData();
    }

    private void BuildData()
    {
        // 22 fixed bytes plus 2 per character of each name; for example, names of 3 and 5
        // characters need 22 + 6 + 10 = 38 bytes.
        int size = 22 + (this.revision.chnm.Length * 2) + (this.revision.chnn.Length * 2);
        this.syg = new byte[size];
        RevisionRecord header = new RevisionRecord(this.revision);
        int offset = header.WriteTo(this.syg);
        BinaryRecordCodec.WriteEmptyableString(this.syg, offset, this.revision.chnn);
        // Steps past chnn: 2 bytes per character plus 4 more per string.
        offset += this.revision.chnn.Length * 2 + 4;
        BinaryRecordCodec.WriteEmptyableString(this.syg, offset, this.revision.chnm);
    }
}
