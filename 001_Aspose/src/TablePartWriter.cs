/*
 * Writes one ListObject table as a sequence of binary records into an archive entry stream.
 * WriteTo creates the entry and then writes in fixed order: the table record, the auto-filter if
 * the table has one, the column block, the style record, the optional alternative-text block, and
 * a final record 344. The column block opens with record 345 carrying the column count, writes
 * each column's records, and closes with 346.
 */
using Aspose.Cells.Tables;
using System.Diagnostics;
using System.IO;

internal sealed class TablePartWriter : RecordWriterBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ListObject listObject;

    internal TablePartWriter(ListObject table)
    {
        this.listObject = table;
    }

    internal override void WriteTo(ArchiveEntryStream stream)
    {
        StreamHelper.CreateEntry(this.tvg, stream);
        TableObjectRecord tableRecord = new TableObjectRecord(this.listObject);
        tableRecord.syi((Stream) stream);
        if (this.listObject.HasAutoFilter)
            SheetRecordWriter.WriteAutoFilter(this.listObject.ciep(), (Stream) stream);
        this.WriteColumns(stream);
        this.WriteStyle(stream);
        this.WriteAlternativeTextBlock((Stream) stream);
        new RecordBase(344).syi((Stream) stream);
    }

    private void WriteAlternativeTextBlock(Stream stream)
    {
        // The start record and its matching end record, 36, are written only when alternative
        // text or a description exists.
        if (string.IsNullOrEmpty(this.listObject.AlternativeText) && string.IsNullOrEmpty(this.listObject.AlternativeDescription))
            return;
        RecordBase.syi(35, 3586, 4, stream);
        this.WriteAlternativeText(stream);
        RecordBase.syi(36, stream);
    }

    private void WriteAlternativeText(Stream stream)
    {
        if (string.IsNullOrEmpty(this.listObject.AlternativeText) && string.IsNullOrEmpty(this.listObject.AlternativeDescription))
            return;
        new TableAltTextRecord(this.listObject).syi(stream);
    }

    private void WriteColumns(Stream stream)
    {
        int count = this.listObject.ListColumns.Count;
        // The count written here is the same ListColumns.Count the loop uses, so the header
        // matches the number of column groups that follow.
        new RecordBase(345, count).syi(stream);
        for (int index = 0; index < count; ++index)
        {
            ListColumn column = this.listObject.ListColumns[index];
            this.WriteColumn(column, stream);
        }

        new RecordBase(346).syi(stream);
    }

    private void WriteColumn(ListColumn column, Stream stream)
    {
        new ListColumnRecord(column).syi(stream);
        // Optional column records follow the main one in a fixed order, each only when its source
        // is non-null. The XML writer's record is followed at once by record 350, and every column
        // ends with record 348.
        if (column.ciam != null)
            new ListColumnRecord2(column).syi(stream);
        if (column.cian != null)
            new ColumnTotalWriter(column).syi(stream);
        if (column.cibb() != null)
        {
            new ColumnXmlWriter(column.cibb()).syi(stream);
            RecordBase.syi(350, stream);
        }

        new RecordBase(348).syi(stream);
    }

    private void WriteStyle(Stream stream)
    {
        // The style record is written after the column block and before the alternative-text
        // block.
        new TableStyleWriter(this.listObject).syi(stream);
    }
}
