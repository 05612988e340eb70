/// <summary>
/// Produces count numbers where element k is start + k * step, computed on demand instead of
/// stored. No method changes an instance: every reshaping call builds a new one from start, step,
/// count and bit 256 of layoutFlags. FillJagged reads that bit to choose between writing one value
/// per row and filling a single row.
/// </summary>
internal sealed class ArithmeticSequence : RepeatCursorBase
{
    protected readonly double start;

    protected readonly double step;

    internal ArithmeticSequence(int c, bool e, double g, double i) : base(ValueKind6.Sequence, ValueKind4.Function, c, e)
    {
        start = g;
        step = i;
    }

    public override Cursor2 Transpose()
    {
        return new ArithmeticSequence(count, (layoutFlags & 256) != 0, start, step);
    }

    public override Cursor2 Diagonal(EvalContext3 c)
    {
        return new ArithmeticSequence(count, (layoutFlags & 256) != 0, start, step);
    }

    protected override Cursor2 CreateRange(int c, int e)
    {
        // Takes e elements beginning at index c: start 1, step 2 and CreateRange(3, 2) give 7 and
        // 9.
        return new ArithmeticSequence(e, (layoutFlags & 256) != 0, start + (double)c * step, step);
    }

    public override Cursor2 AsRowMajor()
    {
        // Inverts bit 256 but keeps the values, whereas Transpose and Diagonal keep both
        // unchanged.
        return new ArithmeticSequence(count, (layoutFlags & 256) == 0, start, step);
    }

    public override Cursor2 AsColumnMajor()
    {
        // Yields the same values in reverse order: start 1, step 2, count 4 becomes start 7, step
        // -2, giving 7, 5, 3, 1.
        return new ArithmeticSequence(count, (layoutFlags & 256) != 0, start + step * (double)(count - 1), 0.0 - step);
    }

    public override FormulaValue2 ElementAt(int c)
    {
        return new NumberValue(start + (double)c * step);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override FormulaValue2 CurrentElement()
    {
        return new NumberValue(start + (double)cursor * step);
    }

    public override FormulaValue2 FillDense(double[] c, EvalContext3 e, GraphicStyleFlags g)
    {
        // Values come from repeated addition, so for fractional steps they can differ in the last
        // bits from ElementAt; the returned number is the count written, not a sequence value.
        double num = start;
        int num2 = 0;
        while (num2 < count)
        {
            c[num2] = num;
            num += step;
            num2++;
        }
        return new NumberValue(count);
    }

    public override ErrorValue FillJagged(double[][] c, EvalContext3 e, GraphicStyleFlags g)
    {
        if ((layoutFlags & 256) != 0)
        {
            double num = start;
            int num2 = 0;
            while (num2 < count)
            {
                c[num2][0] = num;
                num += step;
                num2++;
            }
        }
        else
        {
            double num = start;
            double[] array = c[0];
            int num2 = 0;
            while (num2 < count)
            {
                array[num2] = num;
                num += step;
                num2++;
            }
        }
        return null;
    }
}
