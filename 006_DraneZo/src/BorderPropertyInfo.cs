/*
 * Describes one property to the parser. It supplies a fixed key name, a value kind, true from the
 * flag method, an initial value, and a table mapping six keywords to palette values.
 */
using System.Runtime.CompilerServices;

internal sealed class BorderPropertyInfo : NamedValueParser
{
    /// <summary>
    /// Built once by the static constructor. Every instance hands out this same registry, so a
    /// change made through it is seen by all of them.
    /// </summary>
    private static Registry2<CssValue3> keywords;

    static BorderPropertyInfo()
    {
        BorderPropertyInfo.keywords = new Registry2<CssValue3>();
        keywords.fauj(StringDecoder2.GetString(1580408984), ValueCatalog.Palette.afyr);
        keywords.fauj(StringDecoder2.GetString(1580409004), ValueCatalog.Palette.afys);
        keywords.fauj(StringDecoder2.GetString(1580408994), ValueCatalog.Palette.afyt);
        keywords.fauj(StringDecoder2.GetString(1580409673), ValueCatalog.Palette.afyu);
        keywords.fauj(StringDecoder2.GetString(1580409685), ValueCatalog.Palette.afyv);
        keywords.fauj(StringDecoder2.GetString(1580409706), ValueCatalog.Palette.afyw);
    }

    [SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580381677);
    }

    [SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.ekjh;
    }

    [SpecialName]
    public override bool __n9d64a99af659c8417d6daca9()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        // The initial value is the one registered under the first keyword.
        return ValueCatalog.Palette.afyr;
    }

    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
    {
        return BorderPropertyInfo.keywords;
    }
}
