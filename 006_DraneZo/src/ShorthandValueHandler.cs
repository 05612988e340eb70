/// <summary>
/// Describes a non-inherited property of kind PageBreakBefore with five keywords, mapped to
/// Palette.Auto, Always, Avoid, Left and Right, and an initial value of Auto.
/// </summary>
internal sealed class ShorthandValueHandler : NamedValueParser
{
    private static Registry2<CssValue3> keywords;

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580658450);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.PageBreakBefore;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Auto;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }

    static ShorthandValueHandler()
    {
        keywords = new Registry2<CssValue3>();
        // Key id 1580722351 is also registered in ComputedValueHandler and PrimitiveValueHandler.
        // Each class has its own registry, so the id maps to Auto here and in ComputedValueHandler
        // but to None in PrimitiveValueHandler.
        keywords.Register(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Auto);
        keywords.Register(StringDecoder2.GetString(1580672149), ValueCatalog.Palette.Always);
        keywords.Register(StringDecoder2.GetString(1580410321), ValueCatalog.Palette.Avoid);
        keywords.Register(StringDecoder2.GetString(1580725851), ValueCatalog.Palette.Left);
        keywords.Register(StringDecoder2.GetString(1580719903), ValueCatalog.Palette.Right);
    }
}
