/*
 * Writes an archive entry from the inherited tvg value, then makes two RecordBase.syi calls, with
 * 528 first and then 529, always in that order.
 */
using Aspose.Cells;

internal sealed class ChunkWriter : RecordWriterBase
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int id;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private FormulaCell cell;

	internal ChunkWriter(int id, FormulaCell cell)
	{
		this.id = id;
		this.cell = cell;
	}

	internal override void WriteTo(ArchiveEntryStream stream)
	{
		StreamHelper.CreateEntry(this.tvg, stream);
		RecordBase.syi(528, stream);
		RecordBase.syi(529, stream);
	}
}
