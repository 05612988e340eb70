/// <summary>
/// Extends IExtendedObject with an IPropertyMap2 getter, an AccessContext getter, and a getter and
/// setter for a string value.
/// </summary>
internal interface ICustomProperties : IExtendedObject
{
	IPropertyMap2 GetProperties();

	AccessContext GetCollection();

	string GetStringValue();

	void SetStringValue(string value);
}
