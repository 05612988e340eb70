/*
 * Numeric dictionary item that can be read as int, uint, long, float or double, with a raw double
 * getter and a double setter.
 */
using DraneZo;

interface INumericValue : IDictionaryItem
{
	int AsInt32();

	uint AsUInt32();

	double AsDouble();

	long AsInt64();

	float AsSingle();

	double GetRawValue();

	void SetDouble(double p0);

	string ToString();
}
