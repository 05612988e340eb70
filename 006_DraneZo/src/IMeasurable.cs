/// <summary>
/// Reports a width and a ratio, and measures a LengthValue2 as an int.
/// </summary>
internal interface IMeasurable
{
	int Width();
	double Ratio();
	int Measure(LengthValue2 length);
}
