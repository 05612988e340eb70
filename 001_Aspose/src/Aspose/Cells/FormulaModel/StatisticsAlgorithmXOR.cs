/*
 * Exclusive OR: each true value flips _value, and any value sets _inited; Reset clears both.
 */
namespace Aspose.Cells.FormulaModel
{
	internal class StatisticsAlgorithmXOR : StatisticsAlgorithmBoolean
	{
		protected override void ProcessValue(bool b)
		{
			this._inited = true;
			if (this._value)
			{
				if (b)
				{
					this._value = false;
				}
			}
			else
			{
				if (b)
				{
					this._value = true;
				}
			}
		}
		public override void Reset(int totalRowCount, int totalColCount)
		{
			this._inited = false;
			this._value = false;
		}
	}
}
