/// <summary>
/// Performs addition, subtraction, multiplication and division on doubles. They are routed through
/// decimal when both operands lie strictly inside decimal's magnitude range of 1e-28 to about
/// 7.92e28, so 0.1 + 0.2 comes back as 0.3 instead of 0.30000000000000004. Operations that could
/// overflow decimal are first computed in double and redone in decimal only if that result fits.
/// Zero, NaN or out-of-range operands use plain double arithmetic.
/// </summary>
internal sealed class SafeDoubleMath : IEasingFunctions
{
    private const double MinMagnitude = 1e-28;
    private const double MaxMagnitude = 7.922816251426434e+28;

    internal static readonly SafeDoubleMath Instance = new SafeDoubleMath();

    public SafeDoubleMath()
    {
    }

    private static bool IsSmallPositive(double value)
    {
        return value > MinMagnitude && value < MaxMagnitude;
    }

    private static bool IsSmallNegative(double value)
    {
        return value < -MinMagnitude && value > -MaxMagnitude;
    }

    private static bool FitsDecimal(double value)
    {
        return value < MaxMagnitude && value > -MaxMagnitude;
    }

    public double Linear(double left, double right)
    {
        bool leftPositive = IsSmallPositive(left);
        bool leftNegative = IsSmallNegative(left);
        bool rightPositive = IsSmallPositive(right);
        bool rightNegative = IsSmallNegative(right);

        // With opposite signs the sum cannot exceed the larger operand, so the decimal addition
        // needs no range check.
        if ((leftPositive && rightNegative) || (leftNegative && rightPositive))
        {
            return (double)((decimal)left + (decimal)right);
        }
        if ((leftPositive && rightPositive) || (leftNegative && rightNegative))
        {
            double sum = left + right;
            // Same signs may leave decimal's range: for 5e28 + 5e28 the double sum 1e29 fails
            // FitsDecimal and is returned as it is.
            return FitsDecimal(sum) ? (double)((decimal)left + (decimal)right) : sum;
        }
        return left + right;
    }

    public double EaseIn(double left, double right)
    {
        bool leftPositive = IsSmallPositive(left);
        bool leftNegative = IsSmallNegative(left);
        bool rightPositive = IsSmallPositive(right);
        bool rightNegative = IsSmallNegative(right);

        // Subtraction mirrors Linear with the sign cases swapped, because equal signs cannot grow
        // the difference.
        if ((leftPositive && rightPositive) || (leftNegative && rightNegative))
        {
            return (double)((decimal)left - (decimal)right);
        }
        if ((leftPositive && rightNegative) || (leftNegative && rightPositive))
        {
            double difference = left - right;
            return FitsDecimal(difference) ? (double)((decimal)left - (decimal)right) : difference;
        }
        return left - right;
    }

    public double EaseOut(double left, double right)
    {
        // Only two in-range positive operands take the decimal path; any negative operand falls
        // through to double.
        if (IsSmallPositive(left) && IsSmallPositive(right))
        {
            double product = left * right;
            return FitsDecimal(product) ? (double)((decimal)left * (decimal)right) : product;
        }
        return left * right;
    }

    public double EaseInOut(double left, double right)
    {
        if (IsSmallPositive(left) && IsSmallPositive(right))
        {
            double quotient = left / right;
            return FitsDecimal(quotient) ? (double)((decimal)left / (decimal)right) : quotient;
        }
        return left / right;
    }
}
