/*
 * Describes one style property: its fixed key name, a fixed value kind, an initial value of
 * Palette.afwt, and a keyword registry. The static constructor builds that registry once, mapping
 * two names to Palette.afws and Palette.afwt.
 */
using System.Runtime.CompilerServices;

internal sealed class StyleProperty : NamedValueParser
{
    private static Registry2<CssValue3> keywords;

    [SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580657037);
    }

    [SpecialName]
    public override ValueKind2 GetValueType()
    {
        return (ValueKind2)266;
    }

    [SpecialName]
    public override bool __n9d64a99af659c8417d6daca9()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.afwt;
    }

    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
    {
        return keywords;
    }

    /// <summary>
    /// The registry is static, so every instance returns the same object holding the same two
    /// keyword entries.
    /// </summary>
    static StyleProperty()
    {
        keywords = new Registry2<CssValue3>();
        keywords.fauj(StringDecoder2.GetString(1580410392), ValueCatalog.Palette.afws);
        keywords.fauj(StringDecoder2.GetString(1580410415), ValueCatalog.Palette.afwt);
    }
}
