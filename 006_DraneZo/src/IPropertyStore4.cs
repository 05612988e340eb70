/// <summary>
/// Store that checks whether a property name exists and sets an object value by name.
/// </summary>
internal interface IPropertyStore4
{
	bool HasProperty(string name);
	void SetProperty(string name, object value);
}
