/// <summary>
/// Sets or removes a named attribute, passing its value and an ITextStyle in both cases.
/// </summary>
internal interface IAttributeSetter
{
	void SetAttribute(string name, string value, ITextStyle style);
	void RemoveAttribute(string name, string value, ITextStyle style);
}
