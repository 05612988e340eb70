/// <summary>
/// Looks up a font by name, returning an IRangeChecker.
/// </summary>
internal interface IFontCache
{
	IRangeChecker FindFont(string name);
}
