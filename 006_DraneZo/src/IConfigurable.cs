/// <summary>
/// XML node accessor with a header, a footer, a current attribute entry and an items list, plus an
/// enabled flag and a title setter.
/// </summary>
internal interface IConfigurable : IXmlNodeAccess
{
	IXmlElementAccessor Header();
	MatchResult2 Footer();
	AttributeEntry Current();
	AttributeEntry[] Items();
	bool IsEnabled();
	void Current(AttributeEntry entry);
	void Title(string title);
}
