/// <summary>
/// A Spill error value that also stores a row and column index; the parameterless constructor
/// leaves both at zero.
/// </summary>
internal sealed class SpillErrorValue : ErrorRichValue
{
	internal int RowIndex;
	internal int ColumnIndex;
	internal SpillErrorValue() : base(Aspose.Cells.ErrorCellValueType.Spill)
	{
	}
	/// <summary>
	/// value goes only to the base constructor; row and column are kept here.
	/// </summary>
	internal SpillErrorValue(int row, int column, int value) : base(Aspose.Cells.ErrorCellValueType.Spill, value)
	{
		this.RowIndex = row;
		this.ColumnIndex = column;
	}
	internal int GetRowIndex()
	{
		return this.RowIndex;
	}
	internal void SetRowIndex(int row)
	{
		this.RowIndex = row;
	}
	internal int GetColumnIndex()
	{
		return this.ColumnIndex;
	}
	internal void SetColumnIndex(int column)
	{
		this.ColumnIndex = column;
	}
}
