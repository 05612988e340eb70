/*
 * Gives GetRootNewton its two-slot Func. y[0] is FDIST at x minus the target _x, and y[1] is the
 * negated FDISTPdf, used as the derivative. Both degrees of freedom are fixed at construction.
 */
using System;
namespace Aspose.Cells.FormulaModel
{
	internal class NleF : NlEquationBase
	{
		private readonly double _degrees_freedom1;
		private readonly double _degrees_freedom2;
		private readonly double _x;
		public NleF(double degrees_freedom1, double degrees_freedom2, double x)
		{
			this._degrees_freedom1 = degrees_freedom1;
			this._degrees_freedom2 = degrees_freedom2;
			this._x = x;
		}
		protected override void Func(double x, double[] y)
		{
			y[0] = FDistFuncs.FDIST(x, this._degrees_freedom1, this._degrees_freedom2) - this._x;
			y[1] = -FDistFuncs.FDISTPdf(x, this._degrees_freedom1, this._degrees_freedom2);
		}
	}
}
