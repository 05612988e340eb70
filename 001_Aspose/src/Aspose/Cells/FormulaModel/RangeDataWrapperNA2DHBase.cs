/*
 * Base for wrappers that widen an inner range to the right: rows stay at _dimNormal, columns grow
 * to _dimNATotal, and columns from _dimNAWrapper onward read as #N/A. Data indexes are row-major,
 * with _dimNATotal as the row stride. Depending on where the requested columns fall, the slicing
 * methods delegate to the inner wrapper, return an #N/A empty wrapper, or pad the inner slice with
 * #N/A.
 */
namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// NA操作ラッパーの基底。
	/// 計算対象準備できない場合、DefaultValueで上書きするのではなく、NAで上書く。
	/// </summary>
	internal abstract class RangeDataWrapperNA2DHBase : RangeDataWrapperNA2D1Base
	{
		protected const int MASK_LASTDEFINED5 = 256;

		/// <summary>ワーパー側の行位置</summary>
		protected int _wrapperRow;

		/// <summary>ワーパー側の列位置</summary>
		protected int _wrapperCol;
		
		public RangeDataWrapperNA2DHBase(RefMode refMode, FormulaNodeType baseType, IRangeDataWrapperFormulaNode wrapper, int dimNATotal) :
			base(refMode, baseType, wrapper, dimNATotal, false)
		{
		}

		/// <summary>
		/// ラッパーの行数を返す。
		/// </summary>
		/// <returns>ラッパーの行数</returns>
		public override int RowCount
		{
			get {
				return _dimNormal;
			}
		}
		
		/// <summary>
		/// ラッパーの列数を返す。
		/// </summary>
		/// <returns>ラッパーの列数</returns>
		public override int ColumnCount
		{
			get {
				return _dimNATotal;
			}
		}

		/// <summary>
		/// 現在アクセス中のデータのインデクスを取得する。
		/// </summary>
		public override int DataIndex
		{
			get {
				// Example: with _dimNATotal 5, position (2,1) gives 11.
				return _iterRow * _dimNATotal + _iterCol;
			}
		}
		
		public override IFormulaCalcNode GetValue(int row, int col)
		{
			// Columns at or past _dimNAWrapper lie outside the inner range and read as #N/A
			// without a call to the inner wrapper.
			return (col < _dimNAWrapper)
				? _wrapper.GetValue(row, col)
				: FormulaNodeError.NAInstance;
		}

		public override bool MoveToSequence(int dataIndex)
		{
			int colCount = _dimNATotal;
			// The split uses the padded column count, matching DataIndex. Example: with 3 columns, index 7
			// becomes (2,1).
			return MoveTo(dataIndex / colCount, dataIndex % colCount);
		}

		/// <summary>
		/// 単一行切り出す。行番号と列位置と列数以外は維持。出力は呼び出し側で解放する。
		/// </summary>
		public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
		{
			// The inner row is padded out to _dimNATotal columns, with #N/A in the extra ones.
			return RangeDataWrapperUtil.GetWrapperForNA1D(RefMode, this.BaseType,
			                                              _wrapper.GetSingleRow(row), _dimNATotal);
		}
		
		/// <summary>
		/// 単一行切り出す。出力は呼び出し側で解放する。
		/// </summary>
		public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
		{
			// Three cases by column span: wholly in #N/A columns, wholly inside the inner range,
			// or straddling the boundary. Example with _dimNAWrapper 4, colOffset 2 and colCount
			// 5: the inner wrapper gives columns 2 and 3, and the result is padded to 5.
			if (colOffset >= _dimNAWrapper) {
				return new RangeDataWrapperEmpty(FormulaNodeError.NAInstance, refMode, baseType, 1, colCount);
			} else if (colOffset + colCount <= _dimNAWrapper) {
				return _wrapper.GetSingleRow(row, colOffset, colCount, refMode, baseType);
			} else {
				return RangeDataWrapperUtil.GetWrapperForNA1D(refMode, baseType, _wrapper.GetSingleRow(row, colOffset, _dimNAWrapper - colOffset), colCount);
			}
		}

		/// <summary>
		/// 単一列切り出す。出力は呼び出し側で解放する。
		/// </summary>
		public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
		{
			if (column < _dimNAWrapper) {
				return _wrapper.GetSingleColumn(column, 0, _wrapper.RowCount, this.RefMode, BaseType);
			} else {
				// An #N/A column covers all _dimNormal rows.
				return new RangeDataWrapperEmpty(FormulaNodeError.NAInstance, RefMode, BaseType, _dimNormal, 1);
			}
		}
		
		/// <summary>
		/// 単一列切り出す。出力は呼び出し側で解放する。
		/// </summary>
		public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
		{
			// Unlike the row slice, a column is never split, because the padding only adds
			// columns.
			return (column >= _dimNAWrapper)
				? (IRangeDataWrapperFormulaNode) new RangeDataWrapperEmpty(FormulaNodeError.NAInstance, refMode, baseType, rowCount, 1)
				: _wrapper.GetSingleColumn(column, rowOffset, rowCount, refMode, baseType);
		}
	}
}
