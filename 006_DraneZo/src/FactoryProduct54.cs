/// <summary>
/// Keyword parser whose display name comes from a fixed StringTable5 lookup.
/// </summary>
internal sealed class FactoryProduct54 : KeywordParserBase
{
    protected override string GetDisplayName()
    {
        return StringTable5.Lookup(-844703889);
    }
}
