/*
 * Describes a keyword-typed property whose only registered keyword maps to Palette.Entry1, which
 * is also its initial value; the property is not inherited.
 */
using System;

internal sealed class KeywordValueType2 : ResolverBase4
{
    private static Registry2<CssValue3> keywords;

    /// <summary>
    /// The registry is built once per type, and GetKeywords hands out that same shared instance.
    /// </summary>
    static KeywordValueType2()
    {
        keywords = new();
        keywords.Register(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Entry1);
    }

    public override String GetKeyName()
    {
        return StringDecoder2.GetString(1580718429);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Keyword;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Entry1;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }
}
