/*
 * Sets up the equation TDIST(x, df, 2) − target = 0 together with its slope, so the t value for a
 * two-tailed probability can be found.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    internal class NleT : NlEquationBase
    {
        private readonly double _degrees_freedom;
        private readonly double _x;

        public NleT(double degree_freedom, double x)
        {
            _degrees_freedom = degree_freedom;
            _x = x;
        }

        protected override void Func(double x, double[] y)
        {
            y[0] = TDistFuncs.TDIST(x, _degrees_freedom, 2) - _x;
            // The two-tailed area is 2·(1 − CDF), so for positive x its slope is −2 times the
            // density.
            y[1] = -2.0 * TDistFuncs.TDISTPdf(x, _degrees_freedom);
        }
    }
}
