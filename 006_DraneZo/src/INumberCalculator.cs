/// <summary>
/// Computes a double from an expression, a format, an input value, a precision and a rounding flag.
/// </summary>
internal interface INumberCalculator

{
	double Calculate(string expression, string format, double value, int precision, bool round);

}
