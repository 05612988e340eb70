/// <summary>
/// PdfObject holding a number readable as int, uint, double, long or float, but settable only
/// through SetDouble.
/// </summary>
internal interface INumericValue : PdfObject
{
	int GetInt();

	uint GetUInt();

	double GetDouble();

	long GetLong();

	float GetFloat();

	double GetPrecision();

	void SetDouble(double value);

	string ToString();
}
