/*
 * Base for two-dimensional #N/A wrappers. It holds the outer iterator position (_iterRow,
 * _iterCol), which RowIndex and ColumnIndex report, and the flag bits that subclasses combine with
 * the inner wrapper's state. The bits chain from MASK_LASTDEFINED2: MASK_MATCH is 128 and
 * MASK_NEXT is 256.
 */
namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// NA操作の2次元ワーパー。
	/// </summary>
	internal abstract class RangeDataWrapperNA2DBase : RangeDataWrapperNABase
	{
		///<summary>ワーパーの値と一致</summary>
		protected const int MASK_MATCH = MASK_LASTDEFINED2 * 2;
		/// <summary>(MOVE|RESET)を必要通り呼び出し済み</summary>
		protected const int MASK_NEXT = MASK_MATCH * 2;
		/// <summary>
		/// Shares the 256 bit with MASK_NEXT, so ResetIterator sets both at once.
		/// </summary>
		protected const int MASK_LASTDEFINED3 = MASK_NEXT;

		// イテレータ
		protected int _iterRow;
		protected int _iterCol;

		/// <summary>
		/// 本インスタンスを初期化する。
		/// </summary>
		public RangeDataWrapperNA2DBase(RefMode refMode, FormulaNodeType baseType, IRangeDataWrapperFormulaNode wrapper):
			base(refMode, baseType, wrapper)
		{
		}
		
		protected RangeDataWrapperNA2DBase(RangeDataWrapperNA2DBase source, int options, IRangeDataWrapperFormulaNode wrapper) :
			base(source, options, wrapper)
		{
		}

		/// <summary>
		/// ラッパーを最小の範囲に初期化する。
		/// </summary>
		public override void ResetIterator()
		{
			_wrapper.ResetIterator();
			_iterRow = 0;
			// Column -1 makes the first MoveNext step onto column 0 of row 0.
			_iterCol = -1;
			_options |= MASK_MATCH | MASK_NEXT;
		}

		/// <summary>
		/// 現在位置の行番号を取得する。
		/// </summary>
		/// <returns>現在位置の行番号</returns>
		public override int RowIndex
		{
			get {
				return _iterRow;
			}
		}

		/// <summary>
		/// 現在位置の列番号を取得する。
		/// </summary>
		/// <returns>現在位置の列番号</returns>
		public override int ColumnIndex
		{
			get {
				return _iterCol;
			}
		}
		
		/// <summary>
		/// 単一セルかどうか。
		/// </summary>
		public override bool Single
		{
			get {
				// The padded range is always two-dimensional, so none of the single-shape checks
				// hold.
				return false;
			}
		}
		
		/// <summary>
		/// 単一行かどうか。
		/// </summary>
		public override bool SingleRow
		{
			get {
				return false;
			}
		}
		
		/// <summary>
		/// 単一列かどうか。
		/// </summary>
		public override bool SingleColumn
		{
			get {
				return false;
			}
		}
	}
}
