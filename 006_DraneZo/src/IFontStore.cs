/// <summary>
/// Stylesheet node holding an xzt set, which GetFontSet reads and SetFontSet replaces.
/// </summary>
internal interface IFontStore : IStylesheetNode
{
	xzt GetFontSet();

	void SetFontSet(xzt fontSet);
}
