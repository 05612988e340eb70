/// <summary>
/// Accumulates a multinomial-style value. Each nonzero numeric input n, truncated to int, adds n to
/// sum and multiplies denominator by n!, and Take returns sum! divided by that product. An input
/// that truncates to zero, the empty path and the integer path all return false instead. Resize
/// restarts both accumulators.
/// </summary>
internal sealed class FactorialAccumulator : CellValueCoercer
{
    private int sum;

    private double denominator = 1.0;

    public FactorialAccumulator() : base(false, true, false)
    {
    }

    public override void Resize(int rows, int columns)
    {
        this.sum = 0;
        this.denominator = 1.0;
    }

    protected override bool IsPrimaryAllowed()
    {
        return true;
    }

    protected override bool IsSecondaryAllowed()
    {
        return true;
    }

    protected override FormulaValue2 ResultEmpty()
    {
        return BoolValue.FalseInstance;
    }

    protected override FormulaValue2 ResultFromInt(int value)
    {
        return BoolValue.FalseInstance;
    }

    protected override FormulaValue2 ResultFromDouble(double value)
    {
        // The cast truncates toward zero, so 2.9 counts as 2, while 0.5 becomes 0 and returns
        // false.
        int number = (int)value;
        if (number == 0)
        {
            return BoolValue.FalseInstance;
        }
        this.sum += number;
        this.denominator *= Statistics.Factorial(number);
        return null;
    }

    protected override FormulaValue2 ResultFromDoubleAndInt(double value, int repeat)
    {
        int number = (int)value;
        if (number == 0)
        {
            return BoolValue.FalseInstance;
        }
        // A repeated value contributes once per repeat. A repeat of 0 or 1 still adds it exactly
        // once.
        if (repeat > 1)
        {
            do
            {
                this.sum += number;
                this.denominator *= Statistics.Factorial(number);
            }
            while (--repeat != 0);
        }
        else
        {
            this.sum += number;
            this.denominator *= Statistics.Factorial(number);
        }
        return null;
    }

    public override FormulaValue2 Take()
    {
        // For example, inputs 2 and 3 give sum 5 and denominator 2!·3! = 12, so the result is 120
        // / 12 = 10.
        return new NumberValue(Statistics.Factorial(this.sum) / this.denominator);
    }
}
