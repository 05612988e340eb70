/*
 * Holds one arbitrary data object as a calculation cache with nothing to shift, always idle, and
 * no shareable dimension by default.
 */
namespace Aspose.Cells.FormulaModel
{
	internal class CalculationDataCachePlain : ICalculationDataCache
	{
		internal object DataObj;
		public void Shift(FormulaCalcRelInfo relInfo)
		{
		}
		public bool IsIdle
		{
			get
			{
				return true;
			}
			set
			{
			}
		}
		internal ShareableDimensionType SDT = ShareableDimensionType.None;
		public CalculationDataCachePlain()
		{
		}
	}
}
