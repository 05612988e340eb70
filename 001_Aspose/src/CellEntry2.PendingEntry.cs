abstract partial class CellEntry2
{
	private sealed partial class PendingEntry : CellEntry2
	{
		/// <summary>
		/// The cursor behind this deferred entry; FindEntryInArea may replace it with a newer
		/// cursor before rebuilding.
		/// </summary>
		internal Cursor2 Source;

		/// <summary>
		/// Cleared when building fails or a separate result is stored beside this entry.
		/// </summary>
		internal bool IsActive = true;

		/// <summary>
		/// Flags 3 sets both HasFlag1 and HasFlag2.
		/// </summary>
		internal PendingEntry(Cursor2 source, int sheetIndex, int contextIndex, Aspose.Cells.CellArea area)
			: base(sheetIndex, contextIndex, area, 3)
		{
			Source = source;
		}
	}
}
