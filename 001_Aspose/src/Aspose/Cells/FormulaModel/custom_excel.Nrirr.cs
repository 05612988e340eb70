/*
 * Computes an internal rate of return for cashFlows[cashStart..cashEnd) by Newton-Raphson on x = 1
 * + rate, where f is the present value of the flows and df is its exact derivative. Calculate
 * checks the flows and then calls Solve from a chain of starting points. These are the caller's
 * guess, an estimate built from the flows, and then doubling and stepped scans on one or both
 * sides of zero. It subtracts 1 from the first root that is accepted. Solve wraps the base solver:
 * after a success it reruns from smaller starts, and after a failure it keeps the better of the
 * earlier and newer results. When no start works the result is #NUM!.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    internal class NrIrr : NewtonRaphsonBase
    {
        /// <summary>
        /// Used both as the convergence tolerance passed to Solve and as the bound under which the
        /// sum of the flows counts as zero.
        /// </summary>
        private const double TOLERANCE = 1E-7;
        private const int MAXITER = 60;
        private readonly double[] _cashFlows;
        private readonly int _cashStart;
        private readonly int _cashEnd;

        public NrIrr(double[] cashFlows, int cashStart, int cashEnd)
        {
            _cashFlows = cashFlows;
            _cashStart = cashStart;
            _cashEnd = cashEnd;
        }

        protected override bool CheckGuess(double x, double tolerance)
        {
            return CheckResult(x) && Math.Abs(f(x)) < tolerance;
        }

        protected override bool CheckSolved(double x, double tolerance)
        {
            return CheckResult(x) && Math.Abs(f(x)) < tolerance;
        }

        protected override bool CheckResult(double x)
        {
            // Keeps x = 1 + rate inside (0, 100000), that is, a rate above −100% and below 99999.
            return x > 0 && x < 100000;
        }

        public override double df(double x)
        {
            // Flow i, at distance k = i − cashStart, contributes −k·cf/x^(k+1), so xp starts at x²
            // for k = 1 and gains one power of x per flow.
            double sum = 0.0;
            double xp = x * x;
            for (int i = (_cashStart + 1); i < _cashEnd; i++)
            {
                sum -= (i - _cashStart) * _cashFlows[i] / xp;
                xp *= x;
            }
            return sum;
        }

        public override double f(double x)
        {
            // f(x) = cf0 + Σ cf_k / x^k, where the first flow is not discounted.
            double sum = _cashFlows[_cashStart];
            double xp = x;
            for (int i = (_cashStart + 1); i < _cashEnd; i++)
            {
                sum += _cashFlows[i] / xp;
                xp *= x;
            }
            return sum;
        }

        public override bool Solve(double xnew, double tolerance, int imax)
        {
            // Remembers the result and error left by an earlier call, so a failed attempt can fall
            // back to them.
            bool flagResult;
            double savedResult, savedErr;
            if (_hasResult)
            {
                flagResult = true;
                savedResult = _result;
                savedErr = _err;
            }
            else
            {
                flagResult = false;
                savedResult = 0;
                savedErr = 1;
            }
            if (base.Solve(xnew, tolerance, imax))
            {
                //Line Search
                savedErr = (_result - 1.0) / 10;
                // After a success with rate r, restarts from rates r/10, 2r/10, … up to r and
                // returns on the first that converges, so a root reached from a start nearer zero
                // is preferred; for example, r = 0.2 tries x = 1.02, 1.04, and so on.
                savedResult = savedErr;
                for (int i = 0; i < 10; i++)
                {
                    if (base.Solve(savedResult + 1.0, tolerance, imax))
                    {
                        return true;
                    }
                    savedResult += savedErr;
                }
                _result = savedResult + 1.0;
                return true;
            }

            if (flagResult)
            {
                // On failure, restores the earlier result when the new error is no smaller, so the
                // object keeps the best attempt across calls.
                if (_err >= savedErr)
                {
                    _err = savedErr;
                    _result = savedResult;
                }
            }
            return false;
        }

        internal static IFormulaCalcNode Calculate(double[] cashFlows, int cashStart, int cashEnd,
            double guess)
        {
            // cash sums all flows, and cashSum adds up the magnitudes of the negative ones.
            bool existPositive = false;
            double cashFlow;
            double cash = 0;
            double cashSum = 0;
            for (int i = cashStart; i < cashEnd; i++)
            {
                cashFlow = cashFlows[i];
                cash += cashFlow;
                if (cashFlow < 0D)
                {
                    cashSum -= cashFlow;
                }
                else if (!existPositive && cashFlow > 0D)
                {
                    existPositive = true;
                }
            }
            // A positive flow and a negative flow are both required, which also means there are at
            // least two flows, so the divisor used for the second estimate is never zero.
            if (!(existPositive && cashSum > 0)) return FormulaNodeError.NumInstance;

            // f(1) equals the plain sum of the flows, so a sum within 1e-7 of zero makes rate 0
            // the root.
            if (Math.Abs(cash) <= TOLERANCE) return FormulaCalcNodeDouble.VALUENODE_ZERO;

            NrIrr nrirr = new NrIrr(cashFlows, cashStart, cashEnd);
            // The solver works in x = 1 + rate, hence the +1 on every start and the −1 on every
            // result.
            if (nrirr.Solve(guess + 1, TOLERANCE, MAXITER)) return new FormulaCalcNodeDouble(nrirr._result - 1);

            //Try another guess
            cash /= cashSum;
            // The second start is the net gain per unit of outlay per period; for example, −100,
            // 60, 60 gives 20 / 100 / 2 = 0.1.
            cash /= (cashEnd - cashStart - 1);

            if (nrirr.Solve(cash + 1, TOLERANCE, MAXITER)) return new FormulaCalcNodeDouble(nrirr._result - 1);

            // loop2 is the step for the scan below, and guess is replaced by the estimate when it
            // is zero or of the other sign. For example, an estimate of −0.3 with a guess of −0.5
            // keeps the guess and steps by −0.1 + 0.05 = −0.05.
            double loop2;
            if (cash < 0)
            {
                if (guess >= 0)
                {
                    guess = cash;
                    loop2 = guess < -0.1 ? (-0.1 - guess / 10) : cash;
                }
                else if (guess < -0.1)
                {
                    loop2 = -0.1 - guess / 10;
                }
                else
                {
                    loop2 = guess;
                }
            }
            else if (guess <= 0)
            {
                loop2 = cash;
                guess = cash;
            }
            else
            {
                loop2 = guess;
            }

            // Tries rates guess/1024, guess/512, … up to guess/2, approaching the guess from near
            // zero.
            cashFlow = guess / 1024.0;
            for (int i = 0; i < 10; i++)
            {
                if (nrirr.Solve(cashFlow + 1, TOLERANCE, MAXITER))
                {
                    return new FormulaCalcNodeDouble(nrirr._result - 1);
                }
                cashFlow *= 2.0;
            }

            // Then steps outward from guess/1024 by loop2, ten times.
            cashFlow = guess / 1024.0;
            for (int i = 0; i < 10; i++)
            {
                cashFlow += loop2;
                if (nrirr.Solve(cashFlow + 1, TOLERANCE, MAXITER))
                {
                    return new FormulaCalcNodeDouble(nrirr._result - 1);
                }
            }

            // Falls back to a result left by any earlier run.
            if (nrirr._hasResult)
            {
                return new FormulaCalcNodeDouble(nrirr._result - 1);
            }

            //Can not get solution,try another way
            if (loop2 > 0)
            {
                // When the step is positive, repeats the whole search mirrored onto negative
                // rates, starting at rate −guess.
                if (nrirr.Solve(1.0 - guess, TOLERANCE, MAXITER))
                {
                    return new FormulaCalcNodeDouble(nrirr._result - 1);
                }

                // Mirrored doubling, from −guess/1024 up to −guess/2.
                cashFlow = -guess / 1024.0;
                for (int i = 0; i < 10; i++)
                {
                    if (nrirr.Solve(cashFlow + 1, TOLERANCE, MAXITER))
                    {
                        return new FormulaCalcNodeDouble(nrirr._result - 1);
                    }
                    cashFlow *= 2.0;
                }

                cashFlow = -guess / 1024.0;
                for (int i = 0; i < 10; i++)
                {
                    // Mirrored stepping by −loop2.
                    cashFlow -= loop2;
                    if (nrirr.Solve(cashFlow + 1, TOLERANCE, MAXITER))
                    {
                        return new FormulaCalcNodeDouble(nrirr._result - 1);
                    }
                }
                if (nrirr._hasResult)
                {
                    return new FormulaCalcNodeDouble(nrirr._result - 1);
                }
            }
            return FormulaNodeError.NumInstance;
        }
    }
}
