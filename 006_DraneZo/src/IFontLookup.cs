/// <summary>
/// Looks up an IStringMatcher by a string key through GetFont.
/// </summary>
internal interface IFontLookup
{
    IStringMatcher GetFont(string p0);
}
