/*
 * Builds the fixed 48-byte payload of a record typed 407 for one cell-move revision, once, in the
 * constructor.
 */
using System;

#pragma warning disable 1591 // remove XML header warning
internal sealed class CellMoveRevisionWriter : RecordBase
{
	[FieldFlag]
	private Aspose.Cells.Revisions.RevisionCellMove cellMove;

	[FieldFlag]
	private Aspose.Cells.Workbook workbook;

	internal CellMoveRevisionWriter(Aspose.Cells.Revisions.RevisionCellMove c, Aspose.Cells.Workbook e)
	{
		cellMove = c;
		workbook = e;
		RecordType2 = 407;
		BuildPayload();
	}

	/// <summary>
	/// The revision header goes first, and its returned length sets the offset. The 48 bytes, minus
	/// two 16-byte areas and 2 sheet-index bytes, leave at most 14 bytes for that header.
	/// </summary>
	private void BuildPayload()
	{
		Payload = new byte[48];
		RevisionRecord record = new RevisionRecord(cellMove);
		int num = record.WriteTo(Payload);
		BinaryRecordCodec.WriteCellArea(cellMove.sourceArea, Payload, num);
		num += 16;
		BinaryRecordCodec.WriteCellArea(cellMove.destinationArea, Payload, num);
		num += 16;
		Array.Copy(BitConverter.GetBytes(cellMove.sheetIndex), 0, Payload, num, 2);
		num += 2;
	}
}
#pragma warning restore 1591 // restore XML header warning
