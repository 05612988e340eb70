/*
 * Presents a grid of _totalRowCount by _totalColCount cells in which the inner wrapper supplies
 * the top-left _wrapperRowCount by _wrapperColCount block and every other cell reads as #N/A.
 * Inside the block, iteration follows the inner wrapper's own jumps to its next found cell, then
 * walks the #N/A columns of the row one by one. MASK_MATCH marks that the outer position is an
 * inner cell, so Current forwards to the inner wrapper. MASK_LASTDEFINED5 marks that a found inner
 * cell at (_wrapperRow,_wrapperCol) is still ahead, and the row walk picks it up when it reaches
 * that row.
 */
namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// NA操作の2次元ワーパー。非左シフト可能時専用。
	/// _wrapperColCountがNA日数と一致するので、それを利用して演算削減する。
	/// NAになる場所が不規則
	/// </summary>
	internal class RangeDataWrapperNA2D2DefaultWrapper : RangeDataWrapperNA2D2Base
	{
		/// <summary>
		/// Set while the inner wrapper has reported a cell, kept in _wrapperRow and _wrapperCol,
		/// that the outer iterator has not yet passed; cleared once the inner wrapper runs out.
		/// </summary>
		protected const int MASK_LASTDEFINED5 = 256;
		
		public RangeDataWrapperNA2D2DefaultWrapper(RefMode refMode, FormulaNodeType baseType, IRangeDataWrapperFormulaNode wrapper, int rowCount, int colCount) :
			base(refMode, baseType, wrapper, rowCount, colCount)
		{
		}

		protected RangeDataWrapperNA2D2DefaultWrapper(RangeDataWrapperNA2D2DefaultWrapper source,  int options, IRangeDataWrapperFormulaNode wrapper, int rowCount, int colCount) :
			base(source, options, wrapper, rowCount, colCount)
		{
		}

		/// <summary>
		/// インスタンスを作成する。初期化はしない。
		/// </summary>
		/// <returns>インスタンスを作成する。初期化はしない。</returns>
		public override IRangeDataWrapperFormulaNode GetCopy()
		{
			// The copy takes the current option bits, the total sizes and a copy of the inner
			// wrapper.
			return new RangeDataWrapperNA2D2DefaultWrapper(this, _options, _wrapper.GetCopy(), _totalRowCount, _totalColCount);
		}

		public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
		{
			return new RangeDataWrapperNA2D2DefaultWrapper(this, _options, _wrapper.GetCopy(relInfo), _totalRowCount, _totalColCount);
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
			// Three cases: a cell inside the inner block, an #N/A column of an inner row, or a row
			// wholly below the block. Every case returns true, even when only #N/A cells remain
			// ahead.
			if (rowIndex < _wrapperRowCount)
			{
				// ワーパーの行の範囲内
				if (colIndex < _wrapperColCount)
				{
					// NA以外の場所にMoveToした場合
					if (_wrapper.MoveTo(rowIndex, colIndex))
					{
						// 普通に継続
						_wrapperRow = _wrapper.RowIndex;
						_wrapperCol = _wrapper.ColumnIndex;
						// The inner MoveTo may land on a later row. Example with a 3x4 total and a
						// 2x2 block: MoveTo(0,1) that finds (1,0) sets the position to (0,2), the
						// first #N/A column, and keeps (1,0) pending; two MoveNext calls then give
						// (0,3) and then (1,0) with MASK_MATCH set.
						if (_wrapperRow == rowIndex)
						{
							// MOVETOで取得した値が見つかった場所を含んだ行
							// ワーパーの内容が見つかった場合
							_options |= MASK_LASTDEFINED5 | MASK_MATCH;
							_iterRow = _wrapperRow;
							_iterCol = _wrapperCol;
						}
						else
						{
							// 値が別の行で見つかった場合
							_options |= MASK_LASTDEFINED5;
							_options &= ~MASK_MATCH;
							_iterRow = rowIndex;
							_iterCol = _wrapperColCount;
						}
					}
					else
					{
						// その行にはない or この行以降にない
						_options &= ~(MASK_LASTDEFINED5 | MASK_MATCH);
						_iterRow = rowIndex;
						_iterCol = _wrapperColCount;
					}
				}
				else
				{
					// NAの列である
					_iterRow = rowIndex;
					_iterCol = colIndex;
					
					// (rowIndex,colIndex)のセルがNAではなく、かつ、この後のセルがNAである場合の処理
					// MoveNextと同じ処理
					rowIndex++;
					// Preloads the inner wrapper's first found cell from the next row, so the row
					// walk in MoveNext can switch back to inner cells when it wraps.
					if (rowIndex < _wrapperRowCount
					    && _wrapper.MoveTo(rowIndex, 0))
					{
						_options |= MASK_LASTDEFINED5;
						_options &= ~MASK_MATCH;
						_wrapperRow = _wrapper.RowIndex;
						_wrapperCol = _wrapper.ColumnIndex;
					}
					else
					{
						_options &= ~(MASK_LASTDEFINED5 | MASK_MATCH);
					}
				}
			}
			else
			{
				// NAの行である
				_iterRow = rowIndex;
				// Rows at or past _wrapperRowCount hold only #N/A, so no inner cell is pending.
				_iterCol = colIndex;
				_options &= ~(MASK_LASTDEFINED5 | MASK_MATCH);
			}
			
			return true;
		}
		
		/// <summary>
		/// ラッパーの次のぽををイテレート。逆イテレータで最初の位置に達した場合、false。reset後は、最初の位置へのイテレートとする。
		/// </summary>
		public override bool MoveNext()
		{
			// On an inner cell the inner wrapper advances; once it leaves the current row, the
			// position jumps to that row's first #N/A column at _wrapperColCount.
			if ((_options & MASK_MATCH) != 0)
			{
				// 最終的に見つかってる場合
				if (_wrapper.MoveNext())
				{
					// NAではないセルがあり、かつ、まだ定義済みの行である場合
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
						_iterCol = _wrapperColCount;
					}
				}
				else
				{
					// NAではないセルはなかった場合
					_options &= ~(MASK_LASTDEFINED5 | MASK_MATCH);
					_iterCol = _wrapperColCount;
				}
			}
			else
			{
				// 最終ではない場合
				_iterCol++;
				// Away from inner cells the column steps one at a time; wrapping past the last
				// total column moves to the next row, and the call returns false after the last
				// row.
				if (_iterCol >= _totalColCount)
				{
					_iterRow++;
					if (_iterRow >= _totalRowCount)
					{
						return false;
					}
					
					// まだ残りがあるかどうか
					if ((_options & MASK_LASTDEFINED5) != 0 && _iterRow == _wrapperRow)
					{
						// The pending inner cell is in this row, so the walk resumes there;
						// otherwise the new row starts at _wrapperColCount, and this also holds
						// for rows below the block.
						_iterCol = _wrapperCol;
						_options |= MASK_MATCH;
					}
					else
					{
						_iterCol = _wrapperColCount;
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
				// Any position not flagged as an inner cell reads as #N/A, including the pending
				// and exhausted states.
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
				return _totalRowCount - 1;
			}
		}
		
		public override int MinEnumerableColumnIndex
		{
			get {
				int index = _wrapper.MinEnumerableColumnIndex;
				// A negative index from the inner wrapper is replaced by _wrapperColCount, the
				// first #N/A column.
				return (index < 0) ? _wrapperColCount : index;
			}
		}
		
		public override int MaxEnumerableColumnIndex
		{
			get {
				return _totalColCount - 1;
			}
		}
		
		public override int MinEnumerableDataIndex
		{
			get {
				int index = _wrapper.MinEnumerableDataIndex;
				// Clamped to _wrapperColCount, the data index of the first #N/A cell in row 0.
				// With _wrapperColCount 2, an inner minimum of 1 stays 1, while 5 or -1 becomes 2.
				return (index < 0 || index > _wrapperColCount) ? _wrapperColCount : index;
			}
		}
		
		public override int MaxEnumerableDataIndex
		{
			get {
				// Covers the whole padded grid; 3 rows by 4 columns give 11.
				return _totalRowCount * _totalColCount - 1;
			}
		}
	}
}
