/*
 * Accumulates a sum of squared differences between values and targets, optionally weighted, and
 * reports the sum as a number.
 */
namespace Aspose.Cells;

using System.Runtime.CompilerServices;

internal sealed class SquaredErrorAccumulator : AccumulatorBase
{
    private double sumOfSquares;

    public SquaredErrorAccumulator()
    {
    }

    public override void Reset()
    {
        // Clears the running sum, and nothing else sets it back to zero.
        sumOfSquares = 0.0;
    }

    public override bool MatchesValue(double value, double target)
    {
        return value == target;
    }

    public override bool MatchesOther(double value, double target)
    {
        return value == target;
    }

    public override FormulaValue2 AccumulateSquaredError(double value, double target)
    {
        // For value 5 and target 3 this adds 4, while an equal pair adds 0.
        value -= target;
        sumOfSquares += value * value;
        return null;
    }

    public override FormulaValue2 AccumulateWeightedError(double value, double target, int weight)
    {
        // An equal pair returns false and adds nothing. Otherwise the square is multiplied by
        // weight, so 5 against 3 with weight 2 adds 8.
        if (value == target)
        {
            return BoolValue.FalseInstance;
        }
        value -= target;
        sumOfSquares += value * value * (double)weight;
        return null;
    }

    [SpecialName]
    public override FormulaValue2 GetResult()
    {
        return new NumberValue(sumOfSquares);
    }

    [SpecialName]
    public override FormulaValue2 GetDefault()
    {
        return ErrorValue.agrw;
    }
}
