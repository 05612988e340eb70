/*
 * Keeps a node's calculated result with the row and column it was calculated for; -1 in both means
 * no position is held, as after Clear or ClearCalculatedResult.
 */
namespace Aspose.Cells.FormulaModel
{
	internal class CachedValuesWithBase : FormulaNodeValuesCache
	{
		private int mBaseRow;
		private int mBaseColumn;
		internal CachedValuesWithBase()
		{
			mBaseRow = -1;
			mBaseColumn = -1;
		}
		internal CachedValuesWithBase(IFormulaCalcNode res, int row, int col)
		{
			CalculatedValue = res;
			mBaseRow = row;
			mBaseColumn = col;
		}
		internal override void SetCalculatedResult(IFormulaCalcNode res, int row, int col)
		{
			CalculatedValue = res;
			mBaseRow = row;
			mBaseColumn = col;
		}
		internal override void ClearCalculatedResult()
		{
			CalculatedValue = null;
			mBaseRow = -1;
			mBaseColumn = -1;
		}
		internal override FormulaNodeValuesCache DeepClone(int cloneFlags)
		{
			CachedValuesWithBase cachedValuesWithBase = new CachedValuesWithBase();
			cachedValuesWithBase.DeepCopy(this, cloneFlags);
			return cachedValuesWithBase;
		}
		/// <summary>
		/// The base position is copied only from another CachedValuesWithBase; any other source
		/// leaves this instance's values, -1 for one made by DeepClone.
		/// </summary>
		internal override void DeepCopy(FormulaNodeValuesCache src, int cloneFlags)
		{
			base.DeepCopy(src, cloneFlags);
			if (src is CachedValuesWithBase)
			{
				CachedValuesWithBase cachedValuesWithBase = (CachedValuesWithBase)src;
				mBaseRow = cachedValuesWithBase.mBaseRow;
				mBaseColumn = cachedValuesWithBase.mBaseColumn;
			}
		}
		internal override void Clear()
		{
			base.Clear();
			mBaseRow = -1;
			mBaseColumn = -1;
		}
	}
}
