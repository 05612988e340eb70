/// <summary>
/// Single-method contract turning a string into a double value.
/// </summary>
internal interface ILocaleNumberParser
{
	double ParseDouble(string text);
}
