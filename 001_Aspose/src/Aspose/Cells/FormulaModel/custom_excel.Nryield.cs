/*
 * Finds the yield at which PRICE, for the given settlement, maturity, coupon rate, redemption,
 * frequency and basis, equals the target price pr. It uses Newton-Raphson on f(x) = PRICE at yield
 * x minus pr. The derivative is a central difference with step _precision, so each slope costs two
 * price evaluations. Calculate makes one attempt from the caller's guess with tolerance 1e-7 and
 * at most 20 iterations, returning the yield or #NUM!.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    internal class NrYield : NewtonRaphsonBase
    {
        private DateTime _settlement;
        private DateTime _maturity;
        private double _rate;
        private double _redemption;
        private int _frequency;
        private int _basis;
        private double _pr;
        private double _precision;

        public NrYield(DateTime settlement, DateTime maturity,
            double rate, double pr, double redemption, int frequency, int basis, double precision)
        {
            _settlement = settlement;
            _maturity = maturity;
            _rate = rate;
            _redemption = redemption;
            _frequency = frequency;
            _basis = basis;
            _pr = pr;
            _precision = precision;
        }

        protected override bool CheckGuess(double x, double tolerance)
        {
            return Math.Abs(f(x)) < tolerance;
        }

        protected override bool CheckSolved(double x, double tolerance)
        {
            // Both checks compare the price error itself against the tolerance.
            return Math.Abs(f(x)) < tolerance;
        }

        public override double df(double x)
        {
            // For example, with _precision 1e-6 the slope is (f(x+1e-6) − f(x−1e-6)) / 2e-6.
            return (f(x + _precision) - f(x - _precision)) / 2.0 / _precision;
        }

        public override double f(double x)
        {
            return (double)CalcFinance.PRICE(_settlement, _maturity, _rate, x,
                _redemption, _frequency, _basis) - _pr;
        }

        internal static IFormulaCalcNode Calculate(DateTime settlement, DateTime maturity, double rate,
            double pr, double redemption, int frequency, int basis, double precision, double guess)
        {
            var nryield = new NrYield(settlement, maturity, rate, pr, redemption, frequency, basis, precision);
            if (nryield.Solve(guess, 1E-7, 20)) return new FormulaCalcNodeDouble(nryield._result);

            return FormulaNodeError.NumInstance;
        }
    }
}
