/*
 * Holds a copy of a FormulaCell's flags, kind and value; LoadFrom reads them from a cell and
 * SaveTo writes them back.
 */
using Aspose.Cells;

internal sealed class PendingCellEntry
{
	private byte flags;

	private ValueKind5 kind;

	private object value;

	/// <summary>
	/// Stays -1 unless the four-argument constructor sets it.
	/// </summary>
	internal short Index = -1;

	internal PendingCellEntry(byte flags, ValueKind5 kind, object value)
	{
		this.flags = flags;
		this.kind = kind;
		this.value = value;
	}

	internal PendingCellEntry(byte flags, ValueKind5 kind, object value, short index)
	{
		this.flags = flags;
		this.kind = kind;
		this.value = value;
		Index = index;
	}

	internal void LoadFrom(FormulaCell cell)
	{
		flags = cell.GetFlags();
		kind = cell.Kind;
		value = cell.Value;
	}

	internal void SaveTo(FormulaCell cell)
	{
		cell.SetFlags(flags);
		cell.Kind = kind;
		cell.Value = value;
	}
}
