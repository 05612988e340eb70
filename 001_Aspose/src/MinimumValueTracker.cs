/// <summary>
/// Keeps a running minimum of the values passed to its Result overrides and reports it through
/// Take, with empty cells and ints counted as zero. Take returns NumberValue.aiug when nothing has
/// been seen. Resize clears the tracker so a new run starts empty, and each Result override returns
/// BoolValue.FalseInstance.
/// </summary>
internal sealed class MinimumValueTracker : CellValueCoercer
{
    private bool hasValue;
    private double minimum;

    public MinimumValueTracker(bool primary, bool secondary)
        : base(primary, false, secondary)
    {
        // Resize ignores both arguments and only clears hasValue, so the tracker starts with
        // nothing seen.
        this.Resize(-1, -1);
    }

    public override void Resize(int rows, int columns)
    {
        hasValue = false;
    }

    public override FormulaValue2 Take()
    {
        if (hasValue)
        {
            return new NumberValue(minimum);
        }

        return NumberValue.aiug;
    }

    protected override bool IsPrimaryAllowed()
    {
        return false;
    }

    protected override bool IsSecondaryAllowed()
    {
        return hasValue && minimum <= 0;
    }

    protected override FormulaValue2 ResultEmpty()
    {
        if (hasValue)
        {
            // An empty cell acts as a zero: a minimum of 3 drops to 0, while -2 stays -2.
            if (minimum > 0)
            {
                minimum = 0;
            }
        }
        else
        {
            hasValue = true;
            minimum = 0;
        }

        return BoolValue.FalseInstance;
    }

    protected override FormulaValue2 ResultFromInt(int value)
    {
        return this.ResultEmpty();
    }

    protected override FormulaValue2 ResultFromDouble(double value)
    {
        if (hasValue)
        {
            if (value < minimum)
            {
                minimum = value;
            }
        }
        else
        {
            hasValue = true;
            minimum = value;
        }

        return BoolValue.FalseInstance;
    }

    protected override FormulaValue2 ResultFromDoubleAndInt(double value, int count)
    {
        return this.ResultFromDouble(value);
    }
}
