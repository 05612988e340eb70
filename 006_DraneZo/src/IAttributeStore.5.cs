/// <summary>
/// Contract for testing for and setting named attributes whose values are untyped objects.
/// </summary>
internal interface IAttributeStore
{
	bool HasAttribute(string name);
	void SetAttribute(string name, object value);
}
