/// <summary>
/// Wraps a two-dimensional double array as a matrix table. It takes the row count from the first
/// dimension, and the column count either from the second dimension or from the supplied column
/// names.
/// </summary>
internal sealed class DoubleMatrixTable : MatrixTableBase {
	
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private readonly double[,] values;
	
	internal DoubleMatrixTable(double[,] matrix) : base(ArrayUtil.GetUpperIndex(matrix, 0) + 1, ArrayUtil.GetUpperIndex(matrix, 1) + 1) {
		values = matrix;
	}
	
	internal DoubleMatrixTable(double[,] matrix, string[] columnNames) : base(ArrayUtil.GetUpperIndex(matrix, 0) + 1, columnNames) {
		values = matrix;
	}
	
	internal override object GetValue(int row, int column) {
		// The double is boxed on return, and an out-of-range index throws from the array itself.
		return values[row, column];
	}
}
