/// <summary>
/// Contract that binds a CSS style declaration to an Element3.
/// </summary>
internal interface IEntryBinder
{
	void BindEntry(Element3 element, CssStyleDeclaration declaration);
}
