/// <summary>
/// Numeric helper that checks whether a value is in range and scales values.
/// </summary>
internal interface IMathFunctions : jvd
{
	bool IsInRange(double value);

	double Scale(double value);
}
