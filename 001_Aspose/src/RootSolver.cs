/*
 * Finds the input value at which FinancialFormulas.YieldToMaturityApprox, given the stored bond
 * terms, equals a target price. Evaluate returns the formula minus the target, so a root is the
 * wanted value. EvaluateDerivative estimates the slope numerically. Solve builds a solver and runs
 * the base RootFinder from a guess, returning a NumberValue or ErrorValue.NumError.
 */
using System;

internal sealed class RootSolver : RootFinder
{
    private DateTime settlement;

    private DateTime maturity;

    private double rate;

    private double redemption;

    private int frequency;

    private int basis;

    private double targetPrice;

    private double step;

    public RootSolver(DateTime settlement, DateTime maturity, double rate, double targetPrice, double redemption, int frequency, int basis, double step)
    {
        this.settlement = settlement;
        this.maturity = maturity;
        this.rate = rate;
        this.redemption = redemption;
        this.frequency = frequency;
        this.basis = basis;
        this.targetPrice = targetPrice;
        this.step = step;
    }

    /// <summary>
    /// A candidate passes when the price gap is below the tolerance; for example, a gap of 5E-08
    /// passes under the 1E-07 used by Solve.
    /// </summary>
    protected override bool TryAcceptRoot(double value, double tolerance)
    {
        return Math.Abs(Evaluate(value)) < tolerance;
    }

    protected override bool TryRefineRoot(double value, double tolerance)
    {
        return Math.Abs(Evaluate(value)) < tolerance;
    }

    /// <summary>
    /// Uses a central difference; with step 0.001 at 0.05 it computes (f(0.051) - f(0.049)) /
    /// 0.002.
    /// </summary>
    public override double EvaluateDerivative(double value)
    {
        return (Evaluate(value + step) - Evaluate(value - step)) / (2.0 * step);
    }

    public override double Evaluate(double value)
    {
        return FinancialFormulas.YieldToMaturityApprox(settlement, maturity, rate, value, redemption, frequency, basis) - targetPrice;
    }

    internal static FormulaValue2 Solve(DateTime settlement, DateTime maturity, double rate, double targetPrice, double redemption, int frequency, int basis, double step, double guess)
    {
        RootSolver solver = new RootSolver(settlement, maturity, rate, targetPrice, redemption, frequency, basis, step);
        // FindRoot is given the caller's guess, a tolerance of 1E-07 and 20 as its limit; if it
        // fails, the result is ErrorValue.NumError rather than an exception.
        if (solver.FindRoot(guess, 1E-07, 20))
        {
            return new NumberValue(solver.CandidateRoot);
        }
        return ErrorValue.NumError;
    }
}
