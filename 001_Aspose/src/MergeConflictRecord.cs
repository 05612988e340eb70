/// <summary>
/// Wraps a revision merge conflict as a record of type 417. Its 14-byte data buffer is filled once,
/// in the constructor, by a RevisionRecord built from the conflict.
/// </summary>
internal sealed class MergeConflictRecord : RecordBase
{
    [FieldFlag]
    private Aspose.Cells.Revisions.RevisionMergeConflict conflict;
    [FieldFlag]
    private Aspose.Cells.Workbook workbook;
    internal MergeConflictRecord(Aspose.Cells.Revisions.RevisionMergeConflict mergeConflict, Aspose.Cells.Workbook book) {
        conflict = mergeConflict;
        workbook = book;
        RecordType = 417;
        Serialize();
    }

    private void Serialize() {
        Data = new byte[14];
        RevisionRecord record = new RevisionRecord(conflict);
        record.WriteTo(Data);
    }
}
