/*
 * Base for wrappers that extend an inner range downward: columns stay at _dimNormal, rows grow to
 * _dimNATotal, and rows from _dimNAWrapper onward read as #N/A. Data indexes are row-major, with
 * _dimNormal as the stride. Depending on where the requested rows fall, the slicing methods
 * delegate, return an #N/A empty wrapper, or pad an inner slice with #N/A.
 */
namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// NA操作ラッパーの基底。
	/// 計算対象準備できない場合、DefaultValueで上書きするのではなく、NAで上書く。
	/// </summary>
	internal abstract class RangeDataWrapperNA2DVBase : RangeDataWrapperNA2D1Base
	{
		protected const int MASK_LASTDEFINED5 = 256;

		public RangeDataWrapperNA2DVBase(RefMode refMode, FormulaNodeType baseType, IRangeDataWrapperFormulaNode wrapper, int dimNATotal) :
			base(refMode, baseType, wrapper, dimNATotal, true)
		{
		}

		/// <summary>
		/// ラッパーの行数を返す。
		/// </summary>
		/// <returns>ラッパーの行数</returns>
		public override int RowCount
		{
			get {
				return _dimNATotal;
			}
		}
		
		/// <summary>
		/// ラッパーの列数を返す。
		/// </summary>
		/// <returns>ラッパーの列数</returns>
		public override int ColumnCount
		{
			get {
				return _dimNormal;
			}
		}

		/// <summary>
		/// 現在アクセス中のデータのインデクスを取得する。
		/// </summary>
		public override int DataIndex
		{
			get {
				// Example: _dimNormal 4 and position (2,3) give 11.
				return _iterRow * _dimNormal + _iterCol;
			}
		}
		
		public override IFormulaCalcNode GetValue(int row, int col)
		{
			// Rows at or past _dimNAWrapper read as #N/A without a call to the inner wrapper.
			return (row < _dimNAWrapper)
				? _wrapper.GetValue(row, col)
				: FormulaNodeError.NAInstance;
		}

		public override bool MoveToSequence(int dataIndex)
		{
			// The split uses the inner wrapper's column count as the stride; with 4 columns, index
			// 9 becomes (2,1).
			int colCount = _wrapper.ColumnCount;
			return MoveTo(dataIndex / colCount, dataIndex % colCount);
		}

		/// <summary>
		/// 単一行切り出す。行番号と列位置と列数以外は維持。出力は呼び出し側で解放する。
		/// </summary>
		public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
		{
			// A row is never split, because padding only adds rows: inner rows are taken whole,
			// and #N/A rows span _dimNormal columns.
			if (row < _dimNAWrapper) {
				return _wrapper.GetSingleRow(row, 0, _wrapper.ColumnCount, RefMode, BaseType);
			} else {
				return new RangeDataWrapperEmpty(FormulaNodeError.NAInstance, RefMode, BaseType, 1, _dimNormal);
			}
		}
		
		/// <summary>
		/// 単一行切り出す。出力は呼び出し側で解放する。
		/// </summary>
		public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
		{
			return (row >= _dimNAWrapper)
				? (IRangeDataWrapperFormulaNode)new RangeDataWrapperEmpty(FormulaNodeError.NAInstance, refMode, baseType, 1, colCount)
				: _wrapper.GetSingleRow(row, colOffset, colCount, refMode, baseType);
		}

		/// <summary>
		/// 単一列切り出す。出力は呼び出し側で解放する。
		/// </summary>
		public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
		{
			// The inner column is padded down to _dimNATotal rows, with #N/A in the extra ones.
			return RangeDataWrapperUtil.GetWrapperForNA1D(RefMode, BaseType, _wrapper.GetSingleColumn(column), _dimNATotal);
		}
		
		/// <summary>
		/// 単一列切り出す。出力は呼び出し側で解放する。
		/// </summary>
		public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
		{
			// Example with _dimNAWrapper 3, rowOffset 1 and rowCount 4: the inner wrapper gives
			// rows 1 and 2, and the result is padded to 4. An offset of 3 or more gives only #N/A.
			if (rowOffset >= _dimNAWrapper) {
				return new RangeDataWrapperEmpty(FormulaNodeError.NAInstance, refMode, baseType, rowCount, 1);
			} else if (rowOffset + rowCount <= _dimNAWrapper) {
				return _wrapper.GetSingleColumn(column, rowOffset, rowCount, refMode, baseType);
			} else {
				return RangeDataWrapperUtil.GetWrapperForNA1D(refMode, baseType, _wrapper.GetSingleColumn(column, rowOffset, _dimNAWrapper - rowOffset), rowCount);
			}
		}
	}
}
