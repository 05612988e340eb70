/*
 * Serializes an inserted-sheet revision as record 414: a common revision header, then a two-byte
 * position value, then the sheet name.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Revisions;

internal sealed class RevisionInsertSheetRecord : RecordBase
{
	internal RevisionInsertSheetRecord(RevisionInsertSheet revision, Workbook workbook)
	{
		this.workbook = workbook;
		this.revision = revision;
		this.RecordType = 414;
		this.BuildData();
	}

	private void BuildData()
	{
		// The size reserves 20 bytes plus two per name character. The header writer returns the
		// offset at which the position is written.
		int size = 20 + this.revision.NameText.Length * 2;
		this.Data = new byte[size];
		RevisionRecord revisionRecord = new RevisionRecord(this.revision);
		int offset = revisionRecord.WriteTo(this.Data);
		Array.Copy(BitConverter.GetBytes(this.revision.PositionValue), 0, this.Data, offset, 2);
		offset += 2;
		BinaryRecordCodec.WriteEmptyableString(this.Data, offset, this.revision.NameText);
	}

	[FieldFlag]
	private Workbook workbook;

	[FieldFlag]
	private RevisionInsertSheet revision;
}
