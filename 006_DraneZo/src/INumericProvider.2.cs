/// <summary>
/// Reads a value as a double or an int, optionally under a NumberContext. It also has a presence
/// check and an int setter.
/// </summary>
internal interface INumericProvider
{
	double GetDouble();

	double GetDouble(NumberContext context);

	int GetInt();

	bool HasValue();

	int GetRounded();

	int GetRounded(NumberContext context);

	void SetInt(int value);

	int GetScale();
}
