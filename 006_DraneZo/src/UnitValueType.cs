/*
 * Describes a non-inherited unit-typed property with twelve registered keywords, each mapped to a
 * Palette entry. Its initial value is Palette.Entry2, the same entry as the first keyword
 * registered.
 */
using System;

internal sealed class UnitValueType : NamedValueParser
{
    private static Registry2<CssValue3> keywords;

    /// <summary>
    /// The static constructor fills the registry once. Every GetKeywords call returns that same
    /// instance, so a Register call made on it would be seen by all users of this type.
    /// </summary>
    static UnitValueType()
    {
        keywords = new();
        // The registration order does not follow Palette numbering; each name is tied only to the
        // entry on its own line.
        keywords.Register(StringDecoder2.GetString(1580696434), ValueCatalog.Palette.Entry2);
        keywords.Register(StringDecoder2.GetString(1580457726), ValueCatalog.Palette.Entry10);
        keywords.Register(StringDecoder2.GetString(1580691576), ValueCatalog.Palette.Entry11);
        keywords.Register(StringDecoder2.GetString(1580691466), ValueCatalog.Palette.Entry12);
        keywords.Register(StringDecoder2.GetString(1580457665), ValueCatalog.Palette.Entry5);
        keywords.Register(StringDecoder2.GetString(1580457680), ValueCatalog.Palette.Entry6);
        keywords.Register(StringDecoder2.GetString(1580457523), ValueCatalog.Palette.Entry3);
        keywords.Register(StringDecoder2.GetString(1580691475), ValueCatalog.Palette.Entry4);
        keywords.Register(StringDecoder2.GetString(1580457304), ValueCatalog.Palette.Entry7);
        keywords.Register(StringDecoder2.GetString(1580454837), ValueCatalog.Palette.Entry8);
        keywords.Register(StringDecoder2.GetString(1580718132), ValueCatalog.Palette.Entry13);
        keywords.Register(StringDecoder2.GetString(1580691494), ValueCatalog.Palette.Entry9);
    }

    public override String GetKeyName()
    {
        return StringDecoder2.GetString(1580377002);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Unit;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Entry2;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }
}
