/// <summary>
/// Tests whether a double lies in range and maps one double to another.
/// </summary>
internal interface INumericMapper : jla
{
	bool IsInRange(double value);

	double Map(double value);
}
