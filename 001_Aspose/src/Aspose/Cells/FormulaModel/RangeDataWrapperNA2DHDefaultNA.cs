/*
 * Iterates a horizontally padded range densely over the inner columns only: MoveNext visits every
 * cell whose column is below _dimNAWrapper, row by row, and never steps into the #N/A columns. The
 * inner wrapper advances alongside. MASK_MATCH marks that its reported position
 * (_wrapperRow,_wrapperCol) equals the outer position, and MASK_LASTDEFINED6 marks that such a
 * position is still ahead. Current gives the inner value on a match and the inner default
 * otherwise, while this wrapper's own default is #N/A.
 */
namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// NA操作の2次元ワーパー。行数分NAを出力する。非左シフト可能時専用。
	/// _wrapperColCountがNA日数と一致するので、それを利用して演算削減する。
	/// 明確にNAになる場所の周りで不規則
	/// </summary>
	internal class RangeDataWrapperNA2DHDefaultNA : RangeDataWrapperNA2DHBase
	{
		/// <summary>
		/// Set while the inner wrapper holds a reported position that the outer iterator has not
		/// yet passed.
		/// </summary>
		protected const int MASK_LASTDEFINED6 = 256;
		
		/// <summary>
		/// 本インスタンスを初期化する。
		/// </summary>
		public RangeDataWrapperNA2DHDefaultNA(RefMode refMode, FormulaNodeType baseType, IRangeDataWrapperFormulaNode wrapper, int totalCount) :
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
			// are passed; the flags and the position are not.
			return new RangeDataWrapperNA2DHDefaultNA(RefMode, BaseType, _wrapper.GetCopy(), _dimNATotal);
		}
		
		public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
		{
			return new RangeDataWrapperNA2DHDefaultNA(RefMode, BaseType, _wrapper.GetCopy(relInfo), _dimNATotal);
		}

		/// <summary>
		/// ラッパーの(0,0)の位置を(rowIndex,colIndex)にする。
		/// 例えば、特定の値を取得できる位置を探したい場合、MoveTo呼び出しでtrueならそれをGetValue、falseならデフォルト値
		/// 逆イテレータをサポートする場合、現在位置が(0,0)より左上の時は、現在位置から末尾までを逆イテレート。現在位置から(0,0)
		/// までを逆イテレートするわけではないので注意。逆イテレータをサポートしない場合、現在位置が(0,0)より左上の時は正常に動作しない
		/// </summary>
		/// <param name="rowIndex">行インデクス</param>
		/// <param name="colIndex">列インデクス</param>
		/// <returns>最初の値を取得できたかどうか</returns>
		public override bool MoveTo(int rowIndex, int colIndex)
		{
			// A target in the #N/A columns is moved to column 0 of the next row, since MoveNext
			// never stops in those columns. Past the last row the flags are cleared, and the call
			// still returns true.
			if (colIndex < _dimNAWrapper)
			{
				// NA以外の場所
				_iterRow = rowIndex;
				_iterCol = colIndex;
				if (_wrapper.MoveTo(_iterRow, _iterCol))
				{
					// 普通に継続
					_wrapperRow = _wrapper.RowIndex;
					_wrapperCol = _wrapper.ColumnIndex;
					// The inner MoveTo may return a later cell. The match flag is set only when
					// that cell is exactly the requested one; otherwise the cell stays pending for
					// MoveNext.
					if (_wrapperRow == _iterRow && _wrapperCol == _iterCol)
					{
						// 指定した位置にアクセスできた場合
						_options |= MASK_LASTDEFINED6 | MASK_MATCH;
					}
					else
					{
						// 指定したセルと適する値の入った場所が異なる場合
						_options |= MASK_LASTDEFINED6;
						_options &= ~MASK_MATCH;
					}
				}
				else
				{
					// 値が全くない場合
					_options &= ~(MASK_LASTDEFINED6 | MASK_MATCH);
				}
			}
			else
			{
				// NAの場所
				_iterRow = rowIndex + 1;
				_iterCol = 0;

				// NA以外の場所にMoveToした場合
				if (_iterRow < _dimNormal && _wrapper.MoveTo(_iterRow, 0))
				{
					// 普通に継続
					_wrapperRow = _wrapper.RowIndex;
					_wrapperCol = _wrapper.ColumnIndex;
					if (_wrapperRow == _iterRow && _wrapperCol == _iterCol)
					{
						// 指定した位置にアクセスできた場合
						_options |= MASK_LASTDEFINED6 | MASK_MATCH;
					}
					else
					{
						// 指定したセルと適する値の入った場所が異なる場合
						_options |= MASK_LASTDEFINED6;
						_options &= ~MASK_MATCH;
					}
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
			// The position advances first. With _dimNAWrapper 2, (0,1) becomes (1,0), and from the
			// last row the call returns false. Without a match, a pending position turns the match
			// back on when the walk reaches it. Example: after MoveTo(0,0) leaves (1,1) pending,
			// (0,1) and (1,0) have no match and (1,1) matches.
			_iterCol++;
			if (_iterCol >= _dimNAWrapper)
			{
				_iterRow++;
				if (_iterRow >= _dimNormal)
				{
					return false;
				}
				_iterCol = 0;
			}
			
			// まだ残りがあるかどうかの判定
			if ((_options & MASK_MATCH) != 0)
			{
				// On a match the inner wrapper steps too; if it skips ahead, the match ends and
				// its new position becomes pending.
				if (_wrapper.MoveNext())
				{
					// 普通に継続
					_wrapperRow = _wrapper.RowIndex;
					_wrapperCol = _wrapper.ColumnIndex;
					
					if (_wrapperCol != _iterCol || _wrapperRow != _iterRow)
					{
						// 指定したセルと適する値の入った場所が異なる場合
						_options &= ~MASK_MATCH;
					}
				}
				else
				{
					// 値つくない場合
					_options &= ~(MASK_LASTDEFINED6 | MASK_MATCH);
				}
			}
			else if (((_options & MASK_LASTDEFINED6) != 0)
			         && _wrapperCol == _iterCol && _wrapperRow == _iterRow)
			{
				// 普通に継続
				_options |= MASK_MATCH;
			}
			
			return true;
		}
		
		/// <summary>
		/// 現在位置のデータを取得する。
		/// </summary>
		/// <returns>現在位置のデータ</returns>
		public override IFormulaCalcNode Current
		{
			get	{
				// Off a match the inner default is returned, not #N/A, so unmatched inner cells
				// read as the inner wrapper's default.
				return ((_options & MASK_MATCH) != 0)
					? _wrapper.Current
					: _wrapper.DefaultValue;
			}
		}
		
		/// <summary>
		/// デフォルト値を取得する。
		/// </summary>
		public override IFormulaCalcNode DefaultValue
		{
			get {
				return FormulaNodeError.NAInstance;
			}
		}
		
		/// <summary>
		/// デフォルト値の取得を再帰処理無しで行う。
		/// </summary>
		/// <returns>デフォルト値</returns>
		public override IFormulaCalcNode DefaultValueWithoutRecursion
		{
			get {
				return FormulaNodeError.NAInstance;
			}
		}

		public override bool EnumerableEdgeInited
		{
			get {
				// The bounds depend only on the sizes, so they are always available.
				return true;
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
				return 0;
			}
		}
		
		public override int MaxEnumerableColumnIndex
		{
			get {
				// #N/A columns are never enumerated, so the last column is _dimNAWrapper - 1.
				return _dimNAWrapper - 1;
			}
		}
		
		public override int MinEnumerableDataIndex
		{
			get {
				return 0;
			}
		}
		
		public override int MaxEnumerableDataIndex
		{
			get {
				// Data index of the last inner cell in the last row, with _dimNATotal as the
				// stride. Example: 3 rows, width 5 and inner width 2 give 5*2+1 = 11.
				return _dimNATotal * (_dimNormal - 1) + _dimNAWrapper - 1;
			}
		}
	}
}
