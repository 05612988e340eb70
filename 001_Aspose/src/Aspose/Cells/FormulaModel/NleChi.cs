/*
 * Gives the root finders Func(x) as the CHIDISTRT value for fixed degrees of freedom, using 0 when
 * the result is not numeric.
 */
using System;
namespace Aspose.Cells.FormulaModel
{
	internal class NleChi : NlEquationBase
	{
		private double _degrees_freedom;
		public NleChi(double degree)
		{
			this._degrees_freedom = degree;
		}
		protected override double Func(double x)
		{
			IFormulaCalcNode node = CalcStat.CHIDISTRT(x, this._degrees_freedom);
			return node.IsNumericNode ? ((FormulaCalcNodeDouble)node).DoubleValue : 0.0;
		}
	}
}
