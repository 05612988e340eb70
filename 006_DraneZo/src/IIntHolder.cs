/// <summary>
/// Mutable wrapper around a single int, read and written through a getter and a setter.
/// </summary>
internal interface IIntHolder
{
	int GetValue();

	void SetValue(int value);
}
