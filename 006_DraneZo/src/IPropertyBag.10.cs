/// <summary>
/// Name-keyed properties that can be checked for presence and set to any object; this contract has
/// no getter.
/// </summary>
internal interface IPropertyBag
{
	bool HasProperty(string name);

	void SetProperty(string name, object value);
}
