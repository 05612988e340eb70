/// <summary>
/// Integer value with a setter, which can also be read as a double.
/// </summary>
internal interface IDoubleValue
{
	int GetIntValue();

	void SetIntValue(int value);

	double GetDoubleValue();
}
