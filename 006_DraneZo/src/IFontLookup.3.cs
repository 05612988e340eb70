/// <summary>
/// Looks up a FontEntry by name through FindFont.
/// </summary>
internal interface IFontLookup
{
	FontEntry FindFont(string name);
}
