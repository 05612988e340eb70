/*
 * Finds the yield at which ODDFPRICE, for a bond with an odd first period, equals the given price
 * pr, using Newton-Raphson on f(x) = pr − ODDFPRICE at yield x. The slope comes from a central
 * difference with step _precision. Calculate runs a single solve from the caller's guess and
 * returns the yield or #NUM!.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    internal class NrOFY : NewtonRaphsonBase
    {
        private DateTime _settlement;
        private DateTime _maturity;
        private DateTime _issue;
        private DateTime _firstCoupon;
        private double _rate;
        private double _redemption;
        private int _frequency;
        private int _basis;
        private double _pr;
        private double _precision;

        public NrOFY(DateTime settlement, DateTime maturity, DateTime issue, DateTime firstCoupon,
            double rate, double pr, double redemption, int frequency, int basis, double precision)
        {
            _settlement = settlement;
            _maturity = maturity;
            _issue = issue;
            _firstCoupon = firstCoupon;
            _rate = rate;
            _pr = pr;
            _redemption = redemption;
            _frequency = frequency;
            _basis = basis;
            _precision = precision;
        }

        protected override bool CheckGuess(double x, double tolerance)
        {
            // CheckGuess tests the price error directly, while CheckSolved accepts any x.
            return Math.Abs(f(x)) < tolerance;
        }

        protected override bool CheckSolved(double x, double tolerance)
        {
            return true;
        }

        public override double df(double x)
        {
            // (f(x+h) − f(x−h)) / 2h with h = _precision, which costs two ODDFPRICE evaluations
            // per slope.
            return (f(x + _precision) - f(x - _precision)) / 2.0 / _precision;
        }

        public override double f(double x)
        {
            return _pr - (double)CalcFinance.ODDFPRICE(_settlement, _maturity, _issue, _firstCoupon,
                _rate, x, _redemption, _frequency, _basis);
        }

        internal IFormulaCalcNode Calculate(double guess)
        {
            // Uses a tolerance of 1e-5 on the price error and at most 20 iterations, with no retry
            // from other starts.
            if (Solve(guess, 1e-5, 20))
            {
                return new FormulaCalcNodeDouble(_result);
            }
            return FormulaNodeError.NumInstance;
        }
    }
}
