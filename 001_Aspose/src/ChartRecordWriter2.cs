/*
 * Writes the records for a table collection into one archive entry: a 341 record opens it and a
 * 342 record closes it, and each RangeReference in between gets a header, a payload and a column
 * block followed by closing records.
 */
using System.Diagnostics;

internal sealed class ChartRecordWriter2 : RecordWriterBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private TableCollection tables;

	internal ChartRecordWriter2(TableCollection tables)
	{
		this.tables = tables;
	}

	internal override void WriteRecords(ArchiveEntryStream stream)
	{
		StreamHelper.CreateEntry(EntryName, stream);
		RecordBase.WriteRecord(341, stream);
		foreach (RangeReference range in tables)
		{
			PictureHeaderRecord header = new PictureHeaderRecord(range);
			header.Write(stream);
			RecordBase.WriteRecord(345, 1, 4, stream);
			PayloadBlock payload = new PayloadBlock(range);
			payload.Write(stream);
			ColumnXmlWriter columnWriter = new ColumnXmlWriter(range.Criteria().GetColumns());
			columnWriter.Write(stream);
			// After each table's columns the closing records run 350, 348, 346, 344, in this fixed
			// order.
			RecordBase.WriteRecord(350, stream);
			RecordBase.WriteRecord(348, stream);
			RecordBase.WriteRecord(346, stream);
			RecordBase.WriteRecord(344, stream);
		}
		RecordBase.WriteRecord(342, stream);
	}
}
