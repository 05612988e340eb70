/// <summary>
/// Checks whether a named property exists and sets it to an object value.
/// </summary>
internal interface IPropertySetter2
{
	bool HasProperty(string name);

	void SetProperty(string name, object value);
}
