/*
 * Computes variance from a running count, sum and sum of squares. Zeros raise only the count.
 * Result gives Σx²/n − mean² when _isP, otherwise (Σx² − (Σx)²/n)/(n − 1). For 1, 2, 3 the sum is
 * 6 and the squares 14, giving a sample variance of 1 and a population variance of 14/3 − 4 ≈
 * 0.667. Too few values give #DIV/0!.
 */
namespace Aspose.Cells.FormulaModel
{
	internal class StatisticsAlgorithmVar : StatisticsAlgorithmMath
	{
		private readonly bool _isP;
		private int _count = 0;
		private double _product = 0.0;
		private double _sum = 0.0;
		public StatisticsAlgorithmVar(bool isP, bool isA, bool ignoreError) : base(isA, false, ignoreError)
		{
			this._isP = isP;
		}
		public override void Reset(int totalRowCount, int totalColCount)
		{
			this._count = 0;
			this._product = 0.0;
			this._sum = 0.0;
		}
		protected override bool IsNegligibleZeroAlways()
		{
			return false;
		}
		protected override bool IsNegligibleZero()
		{
			return false;
		}
		protected override IFormulaCalcNode ProcessZero()
		{
			this._count++;
			return null;
		}
		protected override IFormulaCalcNode ProcessZero(int count)
		{
			this._count += count;
			return null;
		}
		protected override IFormulaCalcNode ProcessValue(double value, bool isRef)
		{
			this._count++;
			if (value != 0.0)
			{
				this._sum += value;
				this._product += value * value;
			}
			return null;
		}
		protected override IFormulaCalcNode ProcessValue(double value, int count)
		{
			this._count += count;
			if (value != 0.0)
			{
				// With product = value·count, the sum gains value·count and the sum of squares
				// gains value²·count.
				double product = value * (double)count;
				this._sum += product;
				this._product += value * product;
			}
			return null;
		}
		public override IFormulaCalcNode Result
		{
			get
			{
				double variance = 0.0;
				if (this._isP)
				{
					if (this._count > 0)
					{
						double avg = this._sum / (double)this._count;
						variance = this._product / (double)this._count - avg * avg;
					}
					else
					{
						return FormulaNodeError.DivInstance;
					}
				}
				else
				{
					if (this._count > 1)
					{
						variance = (this._product - this._sum / (double)this._count * this._sum) / (double)(this._count - 1);
					}
					else
					{
						return FormulaNodeError.DivInstance;
					}
				}
				return new FormulaCalcNodeDouble(variance);
			}
		}
	}
}
