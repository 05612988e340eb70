/// <summary>
/// Single-method contract that computes a double from a start value, an end value and an amount.
/// </summary>
internal interface ICurveMath
{
    double Interpolate(double start, double end, double amount);
}
