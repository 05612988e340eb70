/// <summary>
/// Single int value with a getter and a setter.
/// </summary>
internal interface IIntSetter
{
	int GetValue();

	void SetValue(int value);
}
