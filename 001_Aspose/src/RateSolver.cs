/*
 * Solves for the annual rate at which dated cash flows net to zero, discounting each flow by (1 +
 * rate) raised to minus its year fraction, which is days from the first date over 365. SolveRate
 * validates the inputs and answers two flows in closed form. Otherwise it builds a solver and
 * tries starting guesses in an order set by the signs of a rough estimate and of the caller's
 * guess, keeping the smallest residual seen in a two-slot array.
 */
using System;

internal sealed class RateSolver : RootFinder
{
    private double[] yearFractions;

    private double[] cashFlows;

    public RateSolver()
    {
    }

    protected override bool TryAcceptRoot(double c, double e)
    {
        // A candidate passes when the present value at that rate is within tolerance e of zero.
        return Math.Abs(Evaluate(c)) <= e;
    }

    protected override bool TryRefineRoot(double c, double e)
    {
        // Only rates above -1 pass, where 1 + rate stays positive.
        return c > -1.0;
    }

    public override double EvaluateDerivative(double c)
    {
        // Term-by-term derivative of Evaluate, -t * flow * base^(-t-1), with the same sign
        // handling for a negative base.
        double num = 0.0;
        c += 1.0;
        bool flag = c >= 0.0;
        for (int i = 1; i < cashFlows.Length; i++)
        {
            double num2 = yearFractions[i];
            if (flag)
            {
                num += 0.0 - num2 * cashFlows[i] * DoubleMath.Power(c, 0.0 - num2 - 1.0);
            }
            else if ((int)num2 % 2 == 0)
            {
                num += 0.0 - num2 * cashFlows[i] * DoubleMath.Power(0.0 - c, 0.0 - num2 - 1.0);
            }
            else
            {
                num += num2 * cashFlows[i] * DoubleMath.Power(0.0 - c, 0.0 - num2 - 1.0);
            }
        }

        return num;
    }

    public override double Evaluate(double c)
    {
        // The first flow sits at year fraction 0, so it enters undiscounted.
        double num = cashFlows[0];
        c += 1.0;
        // When 1 + rate is below zero, the magnitude of the base is used and the sign of each term
        // follows the parity of the integer part of its year fraction.
        bool flag = c >= 0.0;
        for (int i = 1; i < cashFlows.Length; i++)
        {
            double num2 = yearFractions[i];
            if (flag)
            {
                num += cashFlows[i] * DoubleMath.Power(c, 0.0 - num2);
            }
            else if ((int)num2 % 2 == 0)
            {
                num += cashFlows[i] * DoubleMath.Power(0.0 - c, 0.0 - num2);
            }
            else
            {
                num -= cashFlows[i] * DoubleMath.Power(0.0 - c, 0.0 - num2);
            }
        }

        return num;
    }

    internal static FormulaValue2 SolveRate(double[] c, int[] e, double g)
    {
        double num = 0.0;
        double num2;
        double num3 = 0.0;
        double num4 = 0.0;
        double[] array = new double[e.Length];
        bool flag = false;
        int num5 = e[0];
        for (int i = 0; i < c.Length; i++)
        {
            num2 = c[i];
            num += num2;
            if (num2 < 0.0)
            {
                num3 -= num2;
            }
            else if (!flag && num2 > 0.0)
            {
                flag = true;
            }

            // Day offsets become years from the first date, so 730 days later gives 2.0; any flow
            // dated before the first one is an error.
            num2 = (double)(e[i] - num5) / 365.0;
            if (num2 < 0.0)
            {
                return ErrorValue.agsa;
            }

            array[i] = num2;
            if (num2 > num4)
            {
                num4 = num2;
            }
        }

        // At least one positive and one negative flow are required.
        if (!flag || !(num3 > 0.0))
        {
            return ErrorValue.agsa;
        }

        e = null;
        if (Math.Abs(num) <= 1E-08)
        {
            return NumberValue.aiug;
        }

        // Rough starting estimate: the net total over the total outflow, spread over the longest
        // span in years.
        num = num / num3 / num4;
        if (Math.Abs(num) <= 1E-08)
        {
            return NumberValue.aiug;
        }

        if (c.Length == 2)
        {
            if (array[1] == 0.0)
            {
                return ErrorValue.agsa;
            }

            // Closed form for two flows: -100 now and 110 one year later give (110/100)^(1/1) - 1
            // = 0.1.
            num2 = Math.Pow(0.0 - c[1] / c[0], 1.0 / array[1]);
            if (num2 < 1E-10)
            {
                return ErrorValue.agsa;
            }

            return ValueConverter2.ToNumberFromDouble(num2 - 1.0);
        }

        RateSolver solver = new RateSolver();
        solver.cashFlows = c;
        solver.yearFractions = array;
        // Fallback record: slot 0 holds a rate and slot 1 its absolute residual, with -1 meaning
        // none yet.
        double[] array2 = new double[2] { 0.0, -1.0 };
        if (num < 0.0)
        {
            if (g < 0.0)
            {
                if (solver.TryGuess(g, array2) || solver.TryGuess(num, array2) || solver.TryDefaultGuesses(num, g, array2) || solver.TryScaledGuesses(num, array2))
                {
                    return ValueConverter2.ToNumberFromDouble(solver.CandidateRoot);
                }
            }
            else if (solver.TryGuess(num, array2) || solver.TryGuess(g, array2) || solver.TryDefaultGuesses(num, g, array2) || solver.TryScaledGuesses(num, array2))
            {
                return ValueConverter2.ToNumberFromDouble(solver.CandidateRoot);
            }
        }
        else if (g < 0.0)
        {
            if (solver.TryGuess(num, array2) || solver.TryGuess(g, array2) || solver.TryScaledGuesses(num, array2) || solver.TryDefaultGuesses(num, g, array2))
            {
                return ValueConverter2.ToNumberFromDouble(solver.CandidateRoot);
            }
        }
        else if (solver.TryGuess(g, array2) || solver.TryGuess(num, array2) || solver.TryScaledGuesses(num, array2) || solver.TryDefaultGuesses(num, g, array2))
        {
            return ValueConverter2.ToNumberFromDouble(solver.CandidateRoot);
        }

        // No guess met 1E-08, but the closest recorded rate is returned.
        if (array2[1] > 0.0)
        {
            return ValueConverter2.ToNumberFromDouble(array2[0]);
        }

        return ErrorValue.agsa;
    }

    private bool TryGuess(double c, double[] e)
    {
        if (FindRoot(c, 1E-08, 100))
        {
            c = Math.Abs(Evaluate(CandidateRoot));
            if (c < 1E-08)
            {
                return true;
            }

            // A root that misses 1E-08 is still kept if its residual beats the best one so far.
            if (e[1] < 0.0 || c < e[1])
            {
                e[0] = CandidateRoot;
                e[1] = c;
            }
        }

        return false;
    }

    private bool TryScaledGuesses(double c, double[] e)
    {
        // For c = 0.5 this tries 0.6, 0.4, 0.7, 0.3, 0.8, 0.2, 0.9, 0.1, then 1.0, 1.5, 2.0, 2.5.
        double num = c / 5.0;
        double num2 = 0.0;
        for (int i = 1; i < 5; i++)
        {
            num2 += num;
            if (TryGuess(c + num2, e))
            {
                return true;
            }

            if (TryGuess(c - num2, e))
            {
                return true;
            }
        }

        num2 = c;
        for (int j = 1; j < 5; j++)
        {
            num2 += c;
            if (TryGuess(num2, e))
            {
                return true;
            }
        }

        return false;
    }

    private bool TryDefaultGuesses(double c, double e, double[] g)
    {
        // Tries -0.1 down to -0.9, skipping any value already tried as the estimate or the guess.
        double num = -0.1;
        int num2;
        for (num2 = 1; num2 < 10; num2++)
        {
            if (num != c && num != e && TryGuess(num, g))
            {
                return true;
            }

            num -= 0.1;
        }

        // Then tries rates ever closer to -1 (-0.99, -0.999 and so on, nine tries), stopping as
        // soon as any fallback has been recorded.
        double num3 = 0.01;
        for (int i = 1; i < 10; i++)
        {
            num = num3 - 1.0;
            if (num != c && num != e && TryGuess(num, g))
            {
                return true;
            }

            if (g[1] > 0.0)
            {
                return false;
            }

            num3 *= 0.1;
        }

        return false;
    }
}
