/// <summary>
/// Stream object holding a number readable as several numeric types, with adjustable precision.
/// </summary>
internal interface INumericValue : IStreamObject
{
	int IntValue();

	uint UIntValue();

	double DoubleValue();

	long LongValue();

	float FloatValue();

	double Precision();

	void SetPrecision(double precision);

	string ToString();
}
