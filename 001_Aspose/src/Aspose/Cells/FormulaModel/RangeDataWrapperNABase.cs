/*
 * Base of the #N/A wrappers. It holds the inner wrapper in _wrapper and forwards the queries and
 * settings that the padding does not change: variable items, shiftability, edge coordinates, raw
 * mode, idle state and shifting. Subclasses supply iteration and sizes on top of this.
 */
namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// NA操作ラッパーの基底。
	/// </summary>
	internal abstract class RangeDataWrapperNABase : RangeDataWrapperAbstract
	{
		/// <summary>
		/// The lowest option bit defined here; the two-dimensional base doubles it to 128 for
		/// MASK_MATCH and to 256 for MASK_NEXT.
		/// </summary>
		protected const int MASK_LASTDEFINED2 = 64;
		
		protected IRangeDataWrapperFormulaNode _wrapper;

		public RangeDataWrapperNABase(RefMode refMode, FormulaNodeType baseType, IRangeDataWrapperFormulaNode wrapper) :
			base(refMode, baseType)
		{
			_wrapper = wrapper;
		}

		protected RangeDataWrapperNABase(RangeDataWrapperNABase source, int options, IRangeDataWrapperFormulaNode wrapper) :
			base(options)
		{
			// The option bits go to the base, and the given inner wrapper is stored; the copy
			// methods pass a copied inner wrapper here.
			_wrapper = wrapper;
		}

		/// <summary>
		/// 内包ラッパーに変数要素を含むかどうかを判定する。
		/// </summary>
		public override bool ContainsVariableItem
		{
			get {
				return _wrapper.ContainsVariableItem;
			}
		}

		/// <summary>
		/// キャッシュを呼び出すラッパーを取得する。
		/// </summary>
		/// <param name="relInfo">相対参照情報。</param>
		/// <returns>キャッシュを呼び出すように整理したRangeDataWrapperNode</returns>
		public override IRangeDataWrapperFormulaNode GetCachedWrapper(FormulaCalcRelInfo relInfo)
		{
			// Replaces the inner wrapper in place and returns this instance, so the caller's
			// existing reference now reads through the cached inner wrapper.
			_wrapper = _wrapper.GetCachedWrapper(relInfo);
			return this;
		}

		public override bool ShiftableRowForRangeFormula
		{
			get	{
				return _wrapper.ShiftableRowForRangeFormula;
			}
		}
		
		public override bool ShiftableColumnForRangeFormula
		{
			get {
				return _wrapper.ShiftableColumnForRangeFormula;
			}
		}

		/// <summary>
		/// ラッパーの最外周の座標を取得する。
		/// </summary>
		/// <param name="relInfo">相対参照の情報。</param>
		/// <returns>最外周を構成する座標データ</returns>
		public override bool GetEnumerableEdge2DForRangeFormula(FormulaCalcRelInfo relInfo, int[] edge)
		{
			return _wrapper.GetEnumerableEdge2DForRangeFormula(relInfo, edge);
		}

		/// <summary>
		/// ラッパーの最外周の座標を取得する。
		/// </summary>
		/// <param name="relInfo">相対参照の情報。</param>
		/// <returns>最外周を構成する座標データ</returns>
		public override bool GetEnumerableEdge1DForRangeFormula(FormulaCalcRelInfo relInfo, int[] edge)
		{
			return _wrapper.GetEnumerableEdge1DForRangeFormula(relInfo, edge);
		}

		/// <summary>
		/// RAWモードを取得、設定する。
		/// </summary>
		public override bool RawValueMode
		{
			get	{
				return _wrapper.RawValueMode;
			}
			set	{
				// Settings go straight to the inner wrapper, so the padding keeps no value of its
				// own.
				_wrapper.RawValueMode = value;
			}
		}

		/// <summary>
		/// Idle状態を取得、設定する。
		/// </summary>
		public override bool IsIdle
		{
			get {
				return _wrapper.IsIdle;
			}
			set {
				_wrapper.IsIdle = value;
			}
		}
		
		/// <summary>
		/// 相対参照情報に従ってシフトする。
		/// </summary>
		/// <param name="relInfo">相対参照情報。</param>
		public override void Shift(FormulaCalcRelInfo relInfo)
		{
			// Shifting moves only the inner wrapper; nothing in this class changes the padding
			// sizes.
			_wrapper.Shift(relInfo);
		}
	}
}
