/*
 * Iterates a vertically padded range in two phases: first the inner wrapper's own sequence of
 * cells in rows below _dimNAWrapper, then every cell of the #N/A rows up to _dimNATotal.
 * MASK_LASTDEFINED6 marks the first phase. While it is set, the outer position is the inner
 * wrapper's position and Current forwards the inner value; after it clears, Current reads as #N/A.
 */
namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// NA操作の2次元ワーパー。行数分NAを出力する。非左シフト可能時専用。
	/// _wrapperColCountがNA日数と一致するので、それを利用して演算削減する。
	/// NAになる場所が不規則
	/// </summary>
	internal class RangeDataWrapperNA2DVDefaultWrapper : RangeDataWrapperNA2DVBase
	{
		/// <summary>
		/// Set while iteration still follows the inner wrapper.
		/// </summary>
		protected const int MASK_LASTDEFINED6 = 256;
	
		/// <summary>
		/// 本インスタンスを初期化する。
		/// </summary>
		public RangeDataWrapperNA2DVDefaultWrapper(RefMode refMode, FormulaNodeType baseType, IRangeDataWrapperFormulaNode wrapper, int totalCount) :
			base(refMode, baseType, wrapper, totalCount)
		{
		}

		/// <summary>
		/// インスタンスを作成する。初期化はしない。
		/// </summary>
		/// <returns>インスタンスを作成する。初期化はしない。</returns>
		public override IRangeDataWrapperFormulaNode GetCopy()
		{
			// Only the reference mode, the type, the total height and a copy of the inner wrapper
			// reach the new instance.
			return new RangeDataWrapperNA2DVDefaultWrapper(RefMode, BaseType, _wrapper.GetCopy(), _dimNATotal);
		}
		
		public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
		{
			return new RangeDataWrapperNA2DVDefaultWrapper(RefMode, BaseType, _wrapper.GetCopy(relInfo), _dimNATotal);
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
			if (rowIndex < _dimNAWrapper)
			{
				// NA以外の場所にMoveToした場合
				if (_wrapper.MoveTo(rowIndex, colIndex)) {
					// 普通に継続
					_options |= MASK_LASTDEFINED6;
					// The outer position takes whatever cell the inner MoveTo found, which may lie
					// after the requested one.
					_iterRow = _wrapper.RowIndex;
					_iterCol = _wrapper.ColumnIndex;
				} else {
					// 終わり
					_options &= ~MASK_LASTDEFINED6;
					// With no inner cells left, the walk moves to column 0 of the first #N/A row.
					_iterRow = _dimNAWrapper;
					_iterCol = 0;
				}
			}
			else
			{
				// NAの場所
				_iterRow = rowIndex;
				_iterCol = colIndex;
				_options &= ~MASK_LASTDEFINED6;
			}
			
			return true;
		}
		
		/// <summary>
		/// ラッパーの次のぽををイテレート。逆イテレータで最初の位置に達した場合、false。reset後は、最初の位置へのイテレートとする。
		/// </summary>
		public override bool MoveNext()
		{
			if ((_options & MASK_LASTDEFINED6) != 0)
			{
				// Once the inner wrapper is exhausted, the position jumps to (_dimNAWrapper, 0) so
				// the #N/A rows follow.
				if (_wrapper.MoveNext()) {
					_iterRow = _wrapper.RowIndex;
					_iterCol = _wrapper.ColumnIndex;
				} else {
					// 値つくない場合
					_options &= ~MASK_LASTDEFINED6;
					_iterRow = _dimNAWrapper;
					_iterCol = 0;
				}
			}
			else
			{
				// Dense stepping through the #N/A rows; the call returns false after row
				// _dimNATotal - 1.
				_iterCol++;
				if (_iterCol >= _dimNormal)
				{
					_iterRow++;
					if (_iterRow >= _dimNATotal)
					{
						return false;
					}
					_iterCol = 0;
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
			get	{
				return ((_options & MASK_LASTDEFINED6) == 0)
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
				int index = _wrapper.MinEnumerableRowIndex;
				// No inner minimum means the first #N/A row is used.
				return (index < 0) ? _dimNAWrapper : index;
			}
		}
		
		public override int MaxEnumerableRowIndex
		{
			get {
				return _dimNATotal - 1;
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
				return _dimNormal - 1;
			}
		}
		
		public override int MinEnumerableDataIndex
		{
			get {
				int index = _wrapper.MinEnumerableDataIndex;
				// Without an inner minimum, the first #N/A cell is used: 3 inner rows of 4 columns
				// give 12.
				return (index < 0) ? _dimNAWrapper * _dimNormal : index;
			}
		}
		
		public override int MaxEnumerableDataIndex
		{
			get {
				return _dimNATotal * _dimNormal - 1;
			}
		}
	}
}
