/*
 * Accumulates running sums over (x, y) points for a least-squares line that predicts x from y. The
 * sums become an INTERCEPT, SLOPE or FORECAST result, depending on the function code given at
 * construction. Points are added singly or with a repeat count, and Value reads the sums.
 */
using Aspose.Cells;

internal sealed class TrendlineAccumulator : AccumulatorBase
{
    private readonly WorksheetFunctionCode nSTATED_LINEAR_OPERATOR;
    private readonly EvalContext3 n_VALUES;
    private readonly FormulaValue2 n_MEAN_X;
    private double n_sum_x;
    private double n_sum_y;
    private double n_prod_xy;
    /// <summary>
    /// Holds the sum of y squared, since y is the predictor in Value.
    /// </summary>
    private double n_sum_xsq;
    private int n_N;
    internal TrendlineAccumulator(WorksheetFunctionCode N_Value, EvalContext3 _VALUES, FormulaValue2 _MEAN_X)
    {
        this.nSTATED_LINEAR_OPERATOR = N_Value;
        this.n_VALUES = _VALUES;
        this.n_MEAN_X = _MEAN_X;
    }
    public override void Reset()
    {
        this.n_sum_x = 0;
        this.n_sum_y = 0;
        this.n_prod_xy = 0;
        this.n_sum_xsq = 0;
        n_N = 0;
    }
    public override bool CanAddPoint(double inv_x, double inv_y)
    {
        return false;
    }
    public override bool CanRemovePoint(double inv_x, double inv_y)
    {
        return false;
    }
    public override FormulaValue2 AddPoint(double x, double y)
    {
        this.n_N++;
        this.n_sum_x += x;
        this.n_sum_y += y;
        this.n_prod_xy += x * y;
        this.n_sum_xsq += y * y;
        return null;
    }
    public override FormulaValue2 AddWeightedPoint(double x, double y, int rep)
    {
        // Counts as rep copies of the point: x is scaled before the product, so n_prod_xy gains
        // rep*x*y, and y is scaled only after its square and product are used, so n_sum_xsq gains
        // rep*y*y.
        this.n_N += rep;
        x = x * rep;
        this.n_sum_x += x;
        this.n_prod_xy += x * y;
        this.n_sum_xsq += y * y * rep;
        y = y * rep;
        this.n_sum_y += y;
        return null;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override FormulaValue2 Value()
    {
        // Den is N times the sum of y squared minus the square of the sum of y. It is zero with no
        // points or when all y are equal, and the error value is then returned instead of
        // dividing. For points (3,1), (5,2), (7,3): N=3, sum x=15, sum y=6, sum xy=34, sum y
        // squared=14, so Den=6, a=(102-90)/6=2, and the intercept is 5-2*2=1.
        double Den = this.n_sum_xsq * this.n_N - this.n_sum_y * this.n_sum_y;
        if (Den == 0.0)
        {
            return (ErrorValue.agrw);
        }

        double a = (this.n_prod_xy * this.n_N - this.n_sum_y * this.n_sum_x) / Den;
        switch (this.nSTATED_LINEAR_OPERATOR)
        {
            case WorksheetFunctionCode.INTERCEPT:
                return ValueConverter2.ToNumberOrError(this.n_sum_x / this.n_N - a * this.n_sum_y / this.n_N);
            case WorksheetFunctionCode.SLOPE:
                return ValueConverter2.ToNumberOrError(a);
            case WorksheetFunctionCode.FORECAST:
            case WorksheetFunctionCode.FORECAST_LINEAR:
                double a0 = this.n_sum_x / this.n_N - a * this.n_sum_y / this.n_N, a1 = a;

                double[] r = new double[1] { 0.0 };

                // The target y is read from n_MEAN_X through n_VALUES as a number, and a
                // conversion error is returned as is; with the line above, a target of 4 forecasts
                // 1+2*4=9.
                ErrorValue eb = ValueConverter2.CollectNumbers(new FormulaValue2[1] { this.n_MEAN_X }, this.n_VALUES, 0, r, ConversionMode.NumbersOnly);
                if (eb != null)
                {
                    return eb;
                }

                return ValueConverter2.ToNumberOrError(a0 + a1 * r[0]);
            default:
                // Any other function code is rejected as an invalid operator.
                throw new CellsException(ExceptionType.InvalidOperator,
                    StringTable.xjd(-301225273));
        }
    }
    /// <summary>
    /// Returns the same error value as the zero-denominator case in Value.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override FormulaValue2 DefaultValue()
    {
        return ErrorValue.agrw;
    }
}
