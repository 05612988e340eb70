/// <summary>
/// Resolves a font name string to its FontInfo.
/// </summary>
internal interface IFontLookup
{
    FontInfo Lookup(string name);
}
