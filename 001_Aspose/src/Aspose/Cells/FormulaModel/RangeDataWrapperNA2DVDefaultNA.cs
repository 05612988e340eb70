/*
 * Iterates a vertically padded range densely over the inner rows only: MoveNext visits every
 * column of each row below _dimNAWrapper and stops there, never entering the #N/A rows. The inner
 * wrapper advances alongside. MASK_MATCH is set when its reported position equals the outer one,
 * and MASK_LASTDEFINED6 while such a position lies ahead. Current gives the inner value on a match
 * and the inner default otherwise, and this wrapper's own default is #N/A.
 */
namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// NA操作の2次元ワーパー。行数分NAを出力する。非左シフト可能時専用。
	/// _wrapperColCountがNA日数と一致するので、それを利用して演算削減する。
	/// 明確にNAになる場所の周りで不規則
	/// </summary>
	internal class RangeDataWrapperNA2DVDefaultNA : RangeDataWrapperNA2DVBase
	{
		/// <summary>
		/// Set while an inner position reported by the inner wrapper has not yet been reached by
		/// the outer walk.
		/// </summary>
		protected const int MASK_LASTDEFINED6 = 256;

		/// <summary>ワーパー側の行位置</summary>
		private int _wrapperRow;

		/// <summary>ワーパー側の列位置</summary>
		private int _wrapperCol;
		
		/// <summary>
		/// 本インスタンスを初期化する。
		/// </summary>
		public RangeDataWrapperNA2DVDefaultNA(RefMode refMode, FormulaNodeType baseType, IRangeDataWrapperFormulaNode wrapper, int totalCount) :
			base(refMode, baseType, wrapper, totalCount)
		{
		}

		/// <summary>
		/// インスタンスを作成する。初期化はしない
		/// </summary>
		/// <returns>インスタンスを作成する。初期化はしない。</returns>
		public override IRangeDataWrapperFormulaNode GetCopy()
		{
			var wrapper = _wrapper.GetCopy();
			// A null copy from the inner wrapper gives null rather than a wrapper around it.
			if (wrapper == null) {
				return null;
			}
			
			return new RangeDataWrapperNA2DVDefaultNA(RefMode, BaseType, _wrapper.GetCopy(), _dimNATotal);
		}
		
		public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
		{
			return new RangeDataWrapperNA2DVDefaultNA(RefMode, BaseType, _wrapper.GetCopy(relInfo), _dimNATotal);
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
			_iterRow = rowIndex;
			_iterCol = colIndex;
			
			// A target in the #N/A rows sets the position and returns false, leaving the flag bits
			// as they were.
			if (rowIndex >= _dimNAWrapper) {
				// NA
				return false;
			}

			if (_wrapper.MoveTo(rowIndex, colIndex)) {
				// ワーパーの値が見つかった場所
				_wrapperRow = _wrapper.RowIndex;
				_wrapperCol = _wrapper.ColumnIndex;
				// A cell found elsewhere is kept pending until MoveNext reaches it. Example:
				// MoveTo(0,0) that finds (0,2) gives no match at (0,0) and (0,1), then a match at
				// (0,2).
				if (_wrapperRow == _iterRow && _wrapperCol == _iterCol) {
					// 直接アクセスに成功
					_options |= MASK_LASTDEFINED6 | MASK_MATCH;
				}
				else {
					// 値は指定した位置でなく離れた場所
					_options |= MASK_LASTDEFINED6;
					_options &= ~MASK_MATCH;
				}
			} else {
				// もう値がない
				_options &= ~(MASK_LASTDEFINED6 | MASK_MATCH);
			}
			
			return true;
		}
		
		/// <summary>
		/// ラッパーの次のぽををイテレート。逆イテレータで最初の位置に達した場合、false。reset後は、最初の位置へのイテレートとする。
		/// </summary>
		public override bool MoveNext()
		{
			_iterCol++;
			if (_iterCol >= _dimNormal)
			{
				_iterRow++;
				// The walk ends after the last inner row, so #N/A rows are never visited.
				if (_iterRow >= _dimNAWrapper)
				{
					return false;
				}
				_iterCol = 0;
			}
			
			// On a match the inner wrapper steps too; a skip ahead ends the match and leaves the
			// new inner position pending. A pending position that equals the new outer one
			// restores the match.
			if ((_options & MASK_MATCH) != 0)
			{
				// まだ残りがあるかどうかの判定
				if (_wrapper.MoveNext()) {
					_wrapperRow = _wrapper.RowIndex;
					_wrapperCol = _wrapper.ColumnIndex;
					if (_wrapperCol != _iterCol || _wrapperRow != _iterRow) {
						// 指定したセルと適する値の入った場所が異なる場合
						_options &= ~MASK_MATCH;
					}
				} else {
					// 値つくない場合
					_options &= ~(MASK_LASTDEFINED6 | MASK_MATCH);
				}
			}
			else if (((_options & MASK_LASTDEFINED6) != 0) && _wrapperCol == _iterCol && _wrapperRow == _iterRow) {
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
				// Unmatched cells give the inner default, not #N/A.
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
				// Only inner rows are enumerated.
				return _dimNAWrapper - 1;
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
				return 0;
			}
		}
		
		public override int MaxEnumerableDataIndex
		{
			get {
				// The last cell of the last inner row: 3 inner rows of 4 columns give 11.
				return _dimNAWrapper * _dimNormal - 1;
			}
		}
	}
}
