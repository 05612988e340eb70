/*
 * Writes a revision log collection as record 91. When chmy is not null, it creates the tvg entry
 * and calls RecordBase.syi with 399 and the item count, then with 401. It then writes each item
 * through a RevisionLogEntryWriter and ends with 403; a null chmy writes nothing.
 */
using System.Diagnostics;
using Aspose.Cells.Revisions;

internal sealed class RevisionLogRecord : RecordWriterBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private RevisionLogCollection revisionLogs;

	internal RevisionLogRecord(RevisionLogCollection psr)
	{
		revisionLogs = psr;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override int RecordId()
	{
		return 91;
	}

	internal override void WriteRecord(ArchiveEntryStream stream)
	{
		if (revisionLogs.chmy != null)
		{
			StreamHelper.CreateEntry(tvg, stream);
			RecordBase.syi(399, revisionLogs.chmy.Count, 2, stream);
			RecordBase.syi(401, stream);
			foreach (object item in revisionLogs.chmy)
			{
				RevisionLogEntryWriter entryWriter = new RevisionLogEntryWriter((RevisionEntry)item);
				entryWriter.syi(stream);
			}
			RecordBase.syi(403, stream);
		}
	}
}
