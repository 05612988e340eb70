/// <summary>
/// IPage extension holding a double with get and set, plus conversions to int, uint, long, float
/// and string.
/// </summary>
internal interface INumericValue : IPage
{
	int ToInt32();
	uint ToUInt32();
	double ToDouble();
	long ToInt64();
	float ToSingle();
	double GetValue();
	void SetValue(double value);
	string ToString();
}
