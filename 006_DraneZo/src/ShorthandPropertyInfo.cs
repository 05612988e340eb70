/*
 * Describes one property to the parser. It supplies a fixed key name, a value kind and true from
 * the flag method. Three keywords map to palette values in a registry built once by the static
 * constructor and shared by every instance.
 */
using System.Runtime.CompilerServices;

internal sealed class ShorthandPropertyInfo : NamedValueParser
{
    private static Registry2<CssValue3> keywords;

    static ShorthandPropertyInfo()
    {
        ShorthandPropertyInfo.keywords = new Registry2<CssValue3>();
        keywords.fauj(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.afnf);
        keywords.fauj(StringDecoder2.GetString(1580411328), ValueCatalog.Palette.agqc);
        keywords.fauj(StringDecoder2.GetString(1580411349), ValueCatalog.Palette.agqd);
    }

    [SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580376227);
    }

    [SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.emnf;
    }

    [SpecialName]
    public override bool __n9d64a99af659c8417d6daca9()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        // The initial value is the one registered under the second keyword.
        return ValueCatalog.Palette.agqc;
    }

    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
    {
        return ShorthandPropertyInfo.keywords;
    }
}
