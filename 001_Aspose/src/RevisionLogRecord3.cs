/*
 * Writes record 91 as a stream entry: an fo header built from the whole collection, one
 * RevisionLogRecord2 for each log in collection order, and closing record 403.
 */
using Aspose.Cells.Revisions;

internal sealed class RevisionLogRecord3 : RecordWriterBase
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private RevisionLogCollection revisionLogs;

	internal RevisionLogRecord3(RevisionLogCollection logs)
	{
		revisionLogs = logs;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override int RecordType()
	{
		return 91;
	}

	internal override void WriteRecord(ArchiveEntryStream stream)
	{
		StreamHelper.CreateEntry(data, stream);
		fo header = new fo(revisionLogs);
		header.WriteTo(stream);
		foreach (RevisionLog rlog in revisionLogs)
		{
			RevisionLogRecord2 record = new RevisionLogRecord2(rlog);
			record.WriteTo(stream);
		}
		// The closing header must follow every log record.
		RecordBase.WriteRecordHeader(403, stream);
	}
}
