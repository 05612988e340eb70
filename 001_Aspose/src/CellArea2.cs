/// <summary>
/// Stores four integer bounds (first and last row, first and last column) and a CellFlags value;
/// CopyFrom overwrites all five fields with another instance's values.
/// </summary>
internal sealed class CellArea2
{
	internal int FirstRow;

	internal int LastRow;

	internal int FirstColumn;

	internal int LastColumn;

	internal CellFlags Flags;

	internal CellArea2()
	{
	}

	internal void CopyFrom(CellArea2 source)
	{
		this.FirstRow = source.FirstRow;
		this.LastRow = source.LastRow;
		this.FirstColumn = source.FirstColumn;
		this.LastColumn = source.LastColumn;
		this.Flags = source.Flags;
	}
}
