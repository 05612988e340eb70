/*
 * Numeric-solver target whose value at x is the chi-square survival result for the stored
 * parameter.
 */
using Aspose.Cells;

internal sealed class DoubleFunction : NumericSolver
{
    private double parameter;
    public DoubleFunction(double parameter)
    {
        this.parameter = parameter;
    }

    protected override double Evaluate(double x)
    {
        FormulaValue2 result = DistributionFunctions.ChiSquareSurvival(x, parameter);
        // When nqm reports false, 0 is returned instead of casting.
        if (!result.nqm())
        {
            return 0.0;
        }
        return ((NumberValue)result).aiuj();
    }
}
