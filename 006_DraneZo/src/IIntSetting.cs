/// <summary>
/// Int setting over IDurationHolder, with a value and an enabled flag that can each be read and
/// set.
/// </summary>
internal interface IIntSetting : IDurationHolder
{
	int GetValue();

	void SetValue(int value);

	bool IsEnabled();

	void SetEnabled(bool value);
}
