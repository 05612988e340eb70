/*
 * Numeric node readable as int, uint, long, float or double, with a separate raw double getter and
 * a double setter.
 */
using DraneZo;
using System.Runtime.CompilerServices;


#pragma warning disable 1591

internal interface INumericValue3 : INode3
{
	int GetIntValue();
	uint GetUIntValue();
	double GetDoubleValue();
	long GetLongValue();
	float GetFloatValue();
	double GetDoubleRaw();
	void SetDoubleValue(double value);
	string ToString();
}

#pragma warning restore 1591
