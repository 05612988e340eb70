/*
 * Builds a 34-byte record of type 418 that describes a revision table within a workbook.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Revisions;

internal sealed class RevisionQueryRecord : RecordBase
{
	[FieldFlag]
	internal RevisionQueryTable RevisionTable;

	[FieldFlag]
	internal Workbook Book;

	internal RevisionQueryRecord(RevisionQueryTable revisionTable, Workbook book)
	{
		RevisionTable = revisionTable;
		Book = book;
		RecordType = 418;
		// The fields must be set before this call, because BuildData reads the table.
		BuildData();
	}

	private void BuildData()
	{
		Data = new byte[34];
		RevisionRecord record = new RevisionRecord(RevisionTable);
		// The revision header fills the start of the buffer. The cell area then takes 16 bytes and
		// the table id 4 more, so these must fit within 34 bytes.
		int offset = record.WriteTo(Data);
		BinaryRecordCodec.WriteCellArea(RevisionTable.Area, Data, offset);
		offset += 16;
		Array.Copy(BitConverter.GetBytes(RevisionTable.TableId), 0, Data, offset, 4);
	}
}
