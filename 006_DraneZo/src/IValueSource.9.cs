/// <summary>
/// Reads one value as an int, double, float or string.
/// </summary>
internal interface IValueSource
{
	int GetInt();

	double GetDouble();

	float GetFloat();

	string GetString();
}
