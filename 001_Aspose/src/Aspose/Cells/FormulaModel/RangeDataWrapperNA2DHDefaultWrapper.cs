/*
 * Iterates a horizontally padded range. Inside the columns below _dimNAWrapper it follows the
 * inner wrapper's sparse jumps, then it steps through each #N/A column of the row. MASK_MATCH
 * marks that the outer position is an inner cell, which Current forwards; every other position
 * reads as #N/A. MASK_LASTDEFINED6 marks that the inner cell at (_wrapperRow,_wrapperCol) is still
 * ahead in a later row. The defaults and the enumerable edge flag come from the inner wrapper.
 */
namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// NA操作の2次元ワーパー。非左シフト可能時専用。
	/// _wrapperColCountがNA日数と一致するので、それを利用して演算削減する。
	/// NAになる場所が不規則
	/// </summary>
	internal class RangeDataWrapperNA2DHDefaultWrapper : RangeDataWrapperNA2DHBase
	{
		/// <summary>
		/// Set while an inner cell reported by the inner wrapper has not yet been reached.
		/// </summary>
		protected const int MASK_LASTDEFINED6 = 256;
		
		public RangeDataWrapperNA2DHDefaultWrapper(RefMode refMode, FormulaNodeType baseType, IRangeDataWrapperFormulaNode wrapper, int totalCount) :
			base(refMode, baseType, wrapper, totalCount)
		{
		}

		/// <summary>
		/// インスタンスを作成する。初期化はしない。
		/// </summary>
		/// <returns>インスタンスを作成する。初期化はしない。</returns>
		public override IRangeDataWrapperFormulaNode GetCopy()
		{
			// Only the reference mode, the type, the total width and a copy of the inner wrapper
			// reach the new instance.
			return new RangeDataWrapperNA2DHDefaultWrapper(RefMode, BaseType, _wrapper.GetCopy(), _dimNATotal);
		}
		
		public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
		{
			return new RangeDataWrapperNA2DHDefaultWrapper(RefMode, BaseType, _wrapper.GetCopy(relInfo), _dimNATotal);
		}

		/// <summary>
		/// ラッパーの(0,0)の位置を(rowIndex,colIndex)にする。
		/// 逆イテレータをサポートする場合、現在位置が(0,0)より左上の時は、現在位置から末尾までを逆イテレート。現在位置から(0,0)
		/// までを逆イテレートするわけではないので注意。逆イテレータをサポートしない場合、現在位置が(0,0)より左上の時は正常に動作しない
		/// </summary>
		/// <param name="rowIndex">行インデクス</param>
		/// <param name="colIndex">列インデクス</param>
		/// <returns>最初の値を取得できたかどうか</returns>
		public override bool MoveTo(int rowIndex, int colIndex)
		{
			if (colIndex < _dimNAWrapper)
			{
				// NA以外の場所にMoveToした場合
				if (_wrapper.MoveTo(rowIndex, colIndex))
				{
					// 普通に継続
					_wrapperRow = _wrapper.RowIndex;
					_wrapperCol = _wrapper.ColumnIndex;
					
					// If the inner MoveTo lands on a later row, the outer position stays in the
					// requested row at its first #N/A column and the found cell is kept pending.
					// Example with width 4 and inner width 2: MoveTo(0,1) that finds (1,0) gives
					// (0,2); MoveNext then gives (0,3), then (1,0) with a match.
					if (_wrapperRow == rowIndex)
					{
						// 同じ行で見つかった場合
						_iterRow = _wrapperRow;
						_iterCol = _wrapperCol;
						_options |= MASK_LASTDEFINED6 | MASK_MATCH;
					}
					else
					{
						// 別の行で見つかった場合
						_iterRow = rowIndex;
						_iterCol = _dimNAWrapper;
						_options |= MASK_LASTDEFINED6;
						_options &= ~MASK_MATCH;
					}
				}
				else
				{
					// 残りがない場合
					_options &= ~(MASK_LASTDEFINED6 | MASK_MATCH);
					// No inner cells remain, so from here only #N/A columns are walked.
					_iterRow = rowIndex;
					_iterCol = _dimNAWrapper;
				}
			}
			else
			{
				// ここ以降はNA
				_iterRow = rowIndex;
				_iterCol = colIndex;
				
				// (rowIndex,colIndex)のセルがNAではなく、かつ、この後のセルがNAである場合の処理
				// MoveNextと同じ処理
				rowIndex++;
				// The same lookahead MoveNext relies on at a row wrap: the next row's first inner
				// cell is loaded so the walk can switch back to it.
				if (rowIndex < _dimNormal
				    && _wrapper.MoveTo(rowIndex, 0))
				{
					_options |= MASK_LASTDEFINED6;
					_options &= ~MASK_MATCH;
					_wrapperRow = _wrapper.RowIndex;
					_wrapperCol = _wrapper.ColumnIndex;
				}
				else
				{
					_options &= ~(MASK_LASTDEFINED6 | MASK_MATCH);
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// ラッパーの次のぽををイテレート。逆イテレータで最初の位置に達した場合、false。reset後は、最初の位置へのイテレートとする。
		/// </summary>
		public override bool MoveNext()
		{
			// On an inner cell, the inner wrapper is followed while it stays in the current row.
			// Leaving the row, or running out, jumps to column _dimNAWrapper.
			if ((_options & MASK_MATCH) != 0)
			{
				// NA以外の場所にあるセルの処理
				if (_wrapper.MoveNext())
				{
					_wrapperRow = _wrapper.RowIndex;
					_wrapperCol = _wrapper.ColumnIndex;
					if (_wrapperRow == _iterRow)
					{
						_iterCol = _wrapper.ColumnIndex;
					}
					else
					{
						// 最後は過ぎた
						_options &= ~MASK_MATCH;
						_iterCol = _dimNAWrapper;
					}
				}
				else
				{
					// 残りがなかった場合
					_options &= ~(MASK_LASTDEFINED6 | MASK_MATCH);
					_iterCol = _dimNAWrapper;
				}
			}
			else
			{
				_iterCol++;
				// Past the last column the walk enters the next row, and the call returns false
				// after _dimNormal rows.
				if (_iterCol >= _dimNATotal)
				{
					_iterRow++;
					if (_iterRow >= _dimNormal)
					{
						return false;
					}
					
					// まだ残りがあるかどうか
					if (((_options & MASK_LASTDEFINED6) != 0) && _iterRow == _wrapperRow)
					{
						// A pending cell in the new row resumes inner iteration there; otherwise
						// the row starts at _dimNAWrapper and skips its inner columns.
						_iterCol = _wrapperCol;
						_options |= MASK_MATCH;
					}
					else
					{
						_iterCol = _dimNAWrapper;
					}
				}
			}
			
			return true;
		}

		/// <summary>
		/// 現在位置のデータを取得する。
		/// </summary>
		/// <returns>現在位置のデータ</returns>
		public override IFormulaCalcNode Current
		{
			get {
				// Only matched inner cells forward; the pending and exhausted states read as #N/A.
				return ((_options & MASK_MATCH) == 0)
					? FormulaNodeError.NAInstance
					: _wrapper.Current;
			}
		}

		/// <summary>
		/// デフォルト値を取得する。
		/// </summary>
		public override IFormulaCalcNode DefaultValue
		{
			get {
				return _wrapper.DefaultValue;
			}
		}

		/// <summary>
		/// デフォルト値の取得を再帰処理無しで行う。
		/// </summary>
		/// <returns>デフォルト値</returns>
		public override IFormulaCalcNode DefaultValueWithoutRecursion
		{
			get {
				return _wrapper.DefaultValueWithoutRecursion;
			}
		}

		public override bool EnumerableEdgeInited
		{
			get {
				return _wrapper.EnumerableEdgeInited;
			}
		}

		public override int MinEnumerableRowIndex
		{
			get {
				return 0;
			}
		}
		
		public override int MaxEnumerableRowIndex
		{
			get {
				return _dimNormal - 1;
			}
		}
		
		public override int MinEnumerableColumnIndex
		{
			get {
				int index = _wrapper.MinEnumerableColumnIndex;
				// With no inner minimum, the first #N/A column is used.
				return (index < 0) ? _dimNAWrapper : index;
			}
		}
		
		public override int MaxEnumerableColumnIndex
		{
			get {
				return _dimNATotal - 1;
			}
		}
		
		public override int MinEnumerableDataIndex
		{
			get {
				int index = _wrapper.MinEnumerableDataIndex;
				// Clamped to _dimNAWrapper, the data index of row 0's first #N/A cell. With inner
				// width 3, an inner minimum of 1 stays 1, while 7 or -1 becomes 3.
				return (index < 0 || index > _dimNAWrapper) ? _dimNAWrapper : index;
			}
		}
		
		public override int MaxEnumerableDataIndex
		{
			get {
				// The whole padded grid: 2 rows of width 4 give 7.
				return _dimNATotal * _dimNormal - 1;
			}
		}
	}
}
