/// <summary>
/// Accumulates paired x and y numbers and computes covariance, correlation or STEYX for the
/// worksheet function chosen at construction. AddPoint and AddWeightedPoint append to two parallel
/// lists and keep running means up to date, so Value can compute deviations in one pass without
/// averaging again. Reset clears both lists and both means so the accumulator can be reused.
/// </summary>
internal sealed class BivariateStatistics : AccumulatorBase
{
    private WorksheetFunctionCode function;
    private ValueList xValues;
    private ValueList yValues;
    private double meanX;
    private double meanY;

    internal BivariateStatistics(WorksheetFunctionCode c, int e)
    {
        this.function = c;
        // The initial capacity is the hint when it is below 100 and half of it otherwise, so 40
        // gives 40 and 300 gives 150. The y list takes the length of the x list's backing array,
        // so both start the same size.
        this.xValues = new ValueList(e < 100 ? e : e / 2, 0);
        this.yValues = new ValueList(this.xValues.GetValues().Length, 0);
    }

    public override void Reset()
    {
        this.xValues.RemoveRange(0, this.xValues.GetCount());
        this.yValues.RemoveRange(0, this.yValues.GetCount());
        meanX = 0;
        meanY = 0;
    }

    public override bool CanAddPoint(double c, double e)
    {
        return false;
    }

    public override bool CanRemovePoint(double c, double e)
    {
        return false;
    }

    public override FormulaValue2 AddPoint(double c, double e)
    {
        this.xValues.Add(c);
        this.yValues.Add(e);
        // Running mean: with a mean of 2 over two points, adding 5 makes the count 3 and the mean
        // (2·2+5)/3 = 3.
        meanX = (meanX * (this.xValues.GetCount() - 1) + c) / this.xValues.GetCount();
        meanY = (meanY * (this.yValues.GetCount() - 1) + e) / this.yValues.GetCount();
        return null;
    }

    public override FormulaValue2 AddWeightedPoint(double c, double e, int g)
    {
        // The means are updated before the lists grow, and the point counts as g observations.
        // With a mean of 2 over two points, adding 5 with weight 2 gives (4+10)/4 = 3.5.
        this.meanX = ((this.meanX * this.xValues.GetCount()) + (c * g)) / (this.xValues.GetCount() + g);
        this.meanY = ((this.meanY * this.yValues.GetCount()) + (e * g)) / (this.yValues.GetCount() + g);
        this.xValues.Add(c, g);
        this.yValues.Add(e, g);
        return null;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override FormulaValue2 Value()
    {
        // The x count indexes both lists, and the add methods keep the two lists the same length.
        int c = this.xValues.GetCount();
        switch (this.function)
        {
            case WorksheetFunctionCode.COVAR:
            case WorksheetFunctionCode.COVARIANCE_P:
                if (c < 1)
                {
                    return ErrorValue.DivZero;
                }
                double v = 0;
                for (int i = 0; i < c; ++i)
                {
                    v += (this.xValues[i] - this.meanX) * (this.yValues[i] - this.meanY);
                }
                return new NumberValue(v / c);
            case WorksheetFunctionCode.COVARIANCE_S:
                {
                    if (c < 2)
                    {
                        return ErrorValue.DivZero;
                    }
                    double o = 0;
                    for (int i = 0; i < c; ++i)
                    {
                        o += (this.xValues[i] - this.meanX) * (this.yValues[i] - this.meanY);
                    }
                    return new NumberValue(o / (c - 1));
                }
            case WorksheetFunctionCode.CORREL:
                if (c < 2)
                {
                    return ErrorValue.DivZero;
                }
                break;

            case WorksheetFunctionCode.STEYX:
                if (c < 3)
                {
                    return ErrorValue.DivZero;
                }
                break;
        }

        // Only CORREL, STEYX and any function code not listed above reach this point; unlisted
        // codes return NullRef after the loop.
        double corSum = 0;
        double ssXsum = 0;
        double ssYsum = 0;
        double sX;
        double sY;
        double t;
        for (int i = 0; i < c; ++i)
        {
            sX = (this.xValues[i] - this.meanX);
            sY = (this.yValues[i] - this.meanY);
            corSum += sX * sY;
            ssXsum += sX * sX;
            ssYsum = ssYsum + (sY * sY);
        }
        switch (this.function)
        {
            case WorksheetFunctionCode.CORREL:
                if (ssXsum == 0 || ssYsum == 0)
                {
                    return ErrorValue.DivZero;
                }
                else
                {
                    // For x = 1,2,3 and y = 2,4,6 the deviations give corSum 4, ssX 2 and ssY 8,
                    // so the result is 4/√2/√8 = 1.
                    t = corSum / global::System.Math.Sqrt(ssXsum) / global::System.Math.Sqrt(ssYsum);
                    return ValueConverter2.ToNumberOrError(t);
                }
            case WorksheetFunctionCode.STEYX:
                if (ssXsum == 0 || ssYsum == 0)
                {
                    return ErrorValue.DivZero;
                }
                else
                {
                    // Uses the three sums exactly as written and divides by c − 2, which the
                    // earlier check keeps at 1 or more.
                    t = global::System.Math.Sqrt((ssXsum - (corSum * corSum) / ssYsum) / (c - 2));
                    return ValueConverter2.ToNumberOrError(t);
                }
        }
        return NullTypeMarker.NullRef;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override FormulaValue2 DefaultValue()
    {
        return ErrorValue.DivZero;
    }
}
