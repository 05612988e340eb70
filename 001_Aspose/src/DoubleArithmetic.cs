/// <summary>
/// Implements the four IEasingFunctions members as plain arithmetic on two doubles: Linear adds,
/// EaseIn subtracts, EaseOut multiplies and EaseInOut divides, each result passed through
/// DecimalRounder.bueb.
/// </summary>
internal sealed class DoubleArithmetic : IEasingFunctions
{
    internal static readonly DoubleArithmetic Instance = new DoubleArithmetic();

    public double Linear(double left, double right)
    {
        return DecimalRounder.bueb(left + right);
    }

    public double EaseIn(double left, double right)
    {
        return DecimalRounder.bueb(left - right);
    }

    public double EaseOut(double left, double right)
    {
        return DecimalRounder.bueb(left * right);
    }

    public double EaseInOut(double left, double right)
    {
        return DecimalRounder.bueb(left / right);
    }
}
