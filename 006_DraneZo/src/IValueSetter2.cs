/// <summary>
/// Sets a value by name from an INumericValue, with a boolean passed alongside.
/// </summary>
internal interface IValueSetter2
{
	void SetValue(string A_0, INumericValue A_1, bool A_2);
}
