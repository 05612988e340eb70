/*
 * Describes an inherited property whose registry holds only the keyword mapped to the primary
 * palette value, which is also its initial value.
 */
using System.Runtime.CompilerServices;

internal sealed class KeywordValueSingle : IdentifierValueParserBase
{
    private static Registry2<CssValue3> keywords;

    static KeywordValueSingle()
    {
        keywords = new Registry2<CssValue3>();
        // Registered under the same name that KeywordValueSet uses for its primary entry.
        keywords.Register(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.PrimaryKeyword);
    }

    [SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580379808);
    }

    [SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.KeywordSingle;
    }

    [SpecialName]
    public override bool IsInherited()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.PrimaryKeyword;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }
}
