/// <summary>
/// Presents another grid turned by 180 degrees: each method flips its row and column indices
/// against the source's last index, then forwards the call. For example, cell (0,0) reads the
/// source's bottom-right cell.
/// </summary>
internal sealed class MirroredGrid : ArrayGrid {
	
	private readonly ArrayGrid source;
	
	/// <summary>
	/// Set once at construction, so if the source later changes size, the mapping no longer matches
	/// it. For an empty source this is -1 and the count is 0.
	/// </summary>
	private readonly int lastRow;
	
	private readonly int lastColumn;
	
	internal MirroredGrid(ArrayGrid grid) {
		source = grid;
		lastRow = source.RowCount() - 1;
		lastColumn = source.ColumnCount() - 1;
	}
	
	internal ArrayGrid GetSource() {
		return source;
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public int RowCount() {
		return lastRow + 1;
	}
	
	public int ColumnCount() {
		return lastColumn + 1;
	}
	
	public int GetMirroredRow(int row) {
		// For example, with a 3-row source lastRow is 2, so row 0 reads source row 2 and row 2
		// reads source row 0.
		return source.GetMirroredRow(lastRow - row);
	}
	
	public IGridBuffer GetMirroredRowHeader(int row) {
		// The source's header for the flipped row is reversed as well, so its order matches the
		// mirrored view.
		return new ReversedFormulaStack(source.GetMirroredRowHeader(lastRow - row));
	}
	
	public ValueKind GetMirroredColumn(int row) {
		return source.GetMirroredColumn(lastRow - row);
	}
	
	public bool IsSameSource(ArrayGrid other) {
		// Only another mirrored view can match, and then only when its inner source matches, so a
		// plain grid never counts as the same source.
		return other is MirroredGrid && source.IsSameSource(((MirroredGrid)other).source);
	}
	
	public bool ContainsRange(int row, int column, FormulaValue2 value) {
		// Example: in a 3-by-4 source, lastRow is 2 and lastColumn is 3, so (1,0) checks source
		// cell (1,3).
		return source.ContainsRange(lastRow - row, lastColumn - column, value);
	}
	
	public FormulaValue2 GetRange(int row, int column) {
		return source.GetRange(lastRow - row, lastColumn - column);
	}
	
	public Token2 GetRangeWithOptions(int row, int column, EvalContext2 context) {
		return source.GetRangeWithOptions(lastRow - row, lastColumn - column, context);
	}
	
	public object GetValueAt(int row, int column, EvalContext3 context) {
		return source.GetValueAt(lastRow - row, lastColumn - column, context);
	}
	
	public void AppendTo(int row, int column, System.Text.StringBuilder builder, FormatOptions options) {
		source.AppendTo(lastRow - row, lastColumn - column, builder, options);
	}
}
