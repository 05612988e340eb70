/// <summary>
/// One method that turns an expression string, unit, value, precision and rounding flag into a
/// double.
/// </summary>
internal interface ICalculator
{
    double Calculate(string expression, string unit, double value, int precision, bool round);
}
