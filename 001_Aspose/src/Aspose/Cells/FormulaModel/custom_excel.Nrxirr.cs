/*
 * Computes XIRR, the rate at which the values, discounted over their dates in years of 365 days
 * from the first date, sum to zero. Calculate validates the flows and handles the zero-sum and
 * two-flow cases in closed form. Otherwise it runs Newton-Raphson from a sequence of starts,
 * ordered by the signs of the caller's guess and a rate estimate. The private Solve wraps the base
 * solver and records the converged result with the smallest residual in rmemo, so Calculate can
 * still return a near-root when no start reaches the tolerance. CalcPositive and CalcNegative
 * supply extra starts around the estimate and between −1 and 0.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    internal class NrXirr : NewtonRaphsonBase
    {
        /// <summary>
        /// Used both as the solver tolerance and as the bound for treating a sum or an estimate as
        /// zero.
        /// </summary>
        private const double TOLERANCE = 1E-8;

        /// <summary>
        /// Year offsets from the first date, one per flow, with _ts[0] equal to 0.
        /// </summary>
        private double[] _ts;
        private double[] _values;

        protected override bool CheckGuess(double x, double tolerance)
        {
            return Math.Abs(f(x)) <= tolerance;
        }

        protected override bool CheckSolved(double x, double tolerance)
        {
            // The rate must stay above −100%.
            return x > -1;
        }

        public override double df(double x)
        {
            double result = 0;
            x++;
            // When 1 + x is negative, mirrors the sign handling in f, flipping a term's sign when
            // the integer part of t is odd.
            bool flag = x >= 0;

            for (int i = 1; i < _values.Length; i++)
            {
                double t = _ts[i];
                if (flag)
                {
                    result += -t * _values[i] * CalcMath.Power(x, -t - 1);
                }
                else
                {
                    if ((int)t % 2 == 0)
                    {
                        result += -t * _values[i] * CalcMath.Power(-x, -t - 1);
                    }
                    else
                    {
                        result += t * _values[i] * CalcMath.Power(-x, -t - 1);
                    }
                }
            }

            return result;
        }

        public override double f(double x)
        {
            double result = _values[0];
            x++;
            // f(x) = v0 + Σ v_i·(1+x)^(−t_i). When 1 + x is below zero, the base is negated and
            // the term is subtracted when the truncated t_i is odd, which avoids a fractional
            // power of a negative number.
            bool flag = x >= 0;

            for (int i = 1; i < _values.Length; i++)
            {
                double t = _ts[i];
                if (flag)
                {
                    result += _values[i] * CalcMath.Power(x, -t);
                }
                else
                {
                    if ((int)t % 2 == 0)
                    {
                        result += _values[i] * CalcMath.Power(-x, -t);
                    }
                    else
                    {
                        result -= _values[i] * CalcMath.Power(-x, -t);
                    }
                }
            }
            return result;
        }

        internal static IFormulaCalcNode Calculate(double[] values, int[] dates, double guess)
        {
            // dates must hold at least as many entries as values, because ts is indexed by flow.
            double[] ts = new double[dates.Length];
            bool existPositive = false;
            int date0 = dates[0];
            double t;
            double cashFlow;
            double cash = 0;
            double cashSum = 0;
            double max = 0;
            for (int i = 0; i < values.Length; i++)
            {
                cashFlow = values[i];
                cash += cashFlow;
                if (cashFlow < 0D)
                {
                    cashSum -= cashFlow;
                }
                else if (!existPositive && cashFlow > 0D)
                {
                    existPositive = true;
                }

                // A date before the first date gives a negative year offset, which returns #NUM!.
                t = (dates[i] - date0) / 365.0;
                if (t < 0D)
                {
                    return FormulaNodeError.NumInstance;
                }

                ts[i] = t;
                if (t > max)
                {
                    max = t;
                }
            }
            // Both a positive flow and a negative flow are required.
            if (!(existPositive && cashSum > 0)) return FormulaNodeError.NumInstance;

            dates = null;

            // At rate 0, f equals the plain sum, so a sum within 1e-8 of zero returns 0.
            if (Math.Abs(cash) <= TOLERANCE) return FormulaCalcNodeDouble.VALUENODE_ZERO;

            // The rate estimate is the net gain per unit of outlay per year of the longest span;
            // for example, −100 followed by 120 two years later gives 20/100/2 = 0.1.
            cash = cash / cashSum / max;
            if (Math.Abs(cash) <= TOLERANCE) return FormulaCalcNodeDouble.VALUENODE_ZERO;

            // With two flows, v0 + v1·(1+r)^(−t1) = 0 solves directly to r = (−v1/v0)^(1/t1) − 1;
            // for example, −100 and 110 one year apart give 0.1.
            if (values.Length == 2)
            {
                if (ts[1] == 0D) return FormulaNodeError.NumInstance;

                cashFlow = Math.Pow(-values[1] / values[0], 1.0 / ts[1]);
                if (cashFlow < 1E-10) return FormulaNodeError.NumInstance;

                return FormulaNodeValueUtil.ToFormulaNode(cashFlow - 1);
            }

            var newRaphson = new NrXirr();
            newRaphson._values = values;
            newRaphson._ts = ts;

            // rmemo[0] holds the best rate seen and rmemo[1] its |f|, with −1 meaning nothing has
            // been recorded yet.
            double[] rmemo = new double[] { 0.0, -1.0 };
            // The guess is tried before the estimate when the two share a sign class (negative
            // versus non-negative). The negative-rate scan comes before the positive one only when
            // the estimate is negative.
            if (cash < 0.0)
            {
                if (guess < 0.0)
                {
                    if (newRaphson.Solve(guess, rmemo) || newRaphson.Solve(cash, rmemo)
                        || newRaphson.CalcNegative(cash, guess, rmemo) || newRaphson.CalcPositive(cash, rmemo))
                    {
                        return FormulaNodeValueUtil.ToFormulaNode(newRaphson._result);
                    }
                }
                else
                {
                    if (newRaphson.Solve(cash, rmemo) || newRaphson.Solve(guess, rmemo)
                        || newRaphson.CalcNegative(cash, guess, rmemo) || newRaphson.CalcPositive(cash, rmemo))
                    {
                        return FormulaNodeValueUtil.ToFormulaNode(newRaphson._result);
                    }
                }

            }
            else
            {
                if (guess < 0.0)
                {
                    if (newRaphson.Solve(cash, rmemo) || newRaphson.Solve(guess, rmemo)
                        || newRaphson.CalcPositive(cash, rmemo) || newRaphson.CalcNegative(cash, guess, rmemo))
                    {
                        return FormulaNodeValueUtil.ToFormulaNode(newRaphson._result);
                    }
                }
                else
                {
                    if (newRaphson.Solve(guess, rmemo) || newRaphson.Solve(cash, rmemo)
                        || newRaphson.CalcPositive(cash, rmemo) || newRaphson.CalcNegative(cash, guess, rmemo))
                    {
                        return FormulaNodeValueUtil.ToFormulaNode(newRaphson._result);
                    }
                }
            }
            // When no start met the tolerance, returns the closest recorded rate if any run
            // converged.
            if (rmemo[1] > 0.0)
            {
                return FormulaNodeValueUtil.ToFormulaNode(rmemo[0]);
            }
            return FormulaNodeError.NumInstance;
        }

        private bool Solve(double guess, double[] vc)
        {
            // Runs up to 100 iterations, and guess is reused to hold the residual |f(result)|.
            if (base.Solve(guess, TOLERANCE, 100))
            {
                guess = Math.Abs(f(_result));
                if (guess < TOLERANCE)
                {
                    return true;
                }
                // A converged but inexact result replaces the record when none exists yet or when
                // its residual is smaller.
                if ((vc[1] < 0.0) || (guess < vc[1]))
                {
                    vc[0] = _result;
                    vc[1] = guess;
                }
            }
            return false;
        }

        private bool CalcPositive(double f0, double[] vc)
        {
            // Tries f0·(1 ± k/5) for k = 1 to 4, for example 1.2·f0 and then 0.8·f0, and
            // afterwards 2·f0 up to 5·f0.
            double xOffset = f0 / 5.0;
            double x_offset = 0;
            for (int i = 1; i < 5; i++)
            {
                x_offset += xOffset;
                if (Solve(f0 + x_offset, vc))
                {
                    return true;
                }

                if (Solve(f0 - x_offset, vc))
                {
                    return true;
                }
            }
            x_offset = f0;
            for (int i = 1; i < 5; i++)
            {
                x_offset += f0;
                if (Solve(x_offset, vc))
                {
                    return true;
                }
            }
            return false;
        }

        private bool CalcNegative(double f0, double guess, double[] vc)
        {
            // Scans −0.1, −0.2, … down to −0.9, skipping any value equal to the estimate or the
            // guess, since those were already tried.
            double xOffset = -0.1;
            for (int i = 1; i < 10; i++)
            {
                if (xOffset != f0)
                {
                    if (xOffset != guess)
                    {
                        if (Solve(xOffset, vc))
                        {
                            return true;
                        }
                    }
                }
                xOffset -= 0.1;
            }
            // Then tries −0.99, −0.999, and so on towards −1.
            double xoffset2 = 0.01;
            for (int i = 1; i < 10; i++)
            {
                xOffset = xoffset2 - 1.0;
                if (xOffset != f0)
                {
                    if (xOffset != guess)
                    {
                        if (Solve(xOffset, vc))
                        {
                            return true;
                        }
                    }
                }
                // Reports success as soon as vc holds any candidate.
                if (vc[1] > 0.0)
                {
                    return true;
                }
                xoffset2 *= 0.1;
            }
            return false;
        }
    }
}
