/*
 * Describes an inherited property with the KeywordSet value type. Its registry maps three names to
 * the primary, secondary and tertiary palette values, and it starts from the secondary one.
 */
using System.Runtime.CompilerServices;

internal sealed class KeywordValueSet : NamedValueParser
{
    private static Registry2<CssValue3> keywords;

    static KeywordValueSet()
    {
        // Filled once by the static constructor and shared by every instance through GetKeywords.
        keywords = new Registry2<CssValue3>();
        keywords.Register(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.PrimaryKeyword);
        keywords.Register(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.SecondaryKeyword);
        keywords.Register(StringDecoder2.GetString(1580467970), ValueCatalog.Palette.TertiaryKeyword);
    }

    [SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580378865);
    }

    [SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.KeywordSet;
    }

    [SpecialName]
    public override bool IsInherited()
    {
        return true;
    }

    /// <summary>
    /// The initial value is the secondary entry, not the first one registered.
    /// </summary>
    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.SecondaryKeyword;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }
}
