/*
 * Solves for the periodic rate x that makes pv·(1+x)^n + pmt·(1+x·type)·((1+x)^n − 1)/x + fv equal
 * to zero, the time-value equation behind RATE. df is the exact derivative of f. Calculate tries
 * the caller's guess first and then halves it up to ten times.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    internal class NrRate : NewtonRaphsonBase
    {
        private double nper;
        private double pv;
        private double pmt;
        private double fv;
        private double type;

        public override double df(double x)
        {
            double xm = Math.Pow(1 + x, nper - 1);
            double ym = pmt / (x * x);

            // With m = (1+x)^(n−1), f′ = m·(n·pv + n·pmt·(type + 1/x) − pmt/x − pmt/x²) + pmt/x².
            double d = nper * pv + nper * pmt * (type + 1.0 / x) - pmt / x - ym;

            return d * xm + ym;
        }

        protected override bool CheckGuess(double x, double tolerance)
        {
            return false;
        }

        protected override bool CheckSolved(double x, double tolerance)
        {
            return true;
        }

        public override double f(double x)
        {
            double xn = Math.Pow(1 + x, nper);
            return pv * xn + pmt * (1 + x * type) * (xn - 1) / x + fv;
        }

        internal static IFormulaCalcNode Calculate(double nper, double pmt, double pv, double fv, double type,
            double guess)
        {
            NrRate nrrate = new NrRate();
            nrrate.nper = nper;
            nrrate.pmt = pmt;
            nrrate.pv = pv;
            nrrate.fv = fv;
            nrrate.type = type;

            if (nrrate.Solve(guess, 1e-7, 20)) return new FormulaCalcNodeDouble(nrrate._result);

            //One more time
            guess /= 2.0;

            // Retries from guess/2, guess/4, … down to guess/1024; for example, a guess of 0.1
            // goes down to about 0.0001, and a zero guess retries zero every time.
            for (int i = 0; i < 10; i++)
            {
                if (nrrate.Solve(guess, 1e-7, 20)) return new FormulaCalcNodeDouble(nrrate._result);
                guess /= 2.0;
            }
            return FormulaNodeError.NumInstance;
        }
    }
}
