/*
 * Builds a record of type 405 for a revision. The constructor stores its inputs and immediately
 * fills a 31-byte buffer.
 */
using Aspose.Cells;
using Aspose.Cells.Revisions;

internal sealed class RevisionWriter : RecordBase
{
	[FieldFlag]
	private Workbook workbook;

	[FieldFlag]
	private RevisionInsertDelete revision;

	internal RevisionWriter(RevisionInsertDelete revision, Workbook workbook)
	{
		recordType = 405;
		this.revision = revision;
		this.workbook = workbook;
		WriteData();
	}

	private void WriteData()
	{
		data = new byte[31];
		RevisionRecord record = new RevisionRecord(revision, false);
		int num = record.WriteTo(data);
		if (revision.hasContinuation)
		{
			// The byte after the revision body flags a continuation and stays 0 otherwise. The
			// action code follows that byte.
			data[num] = 1;
		}
		num++;
		ByteUtil.WriteValue(revision.actionCode, data, num);
	}
}
