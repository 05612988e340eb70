/// <summary>
/// Defines a non-inherited keyword property with three options and ZeroBoundOption2 as the initial
/// value, whose resolved value depends on another property: when the element's ZeroBoundSource
/// value is None or ExcludedKeyword, ResolveValue forces Standard2, otherwise the base resolver
/// handles the declared value.
/// </summary>
internal sealed class ZeroBoundTypeRule : ResolverBase4
{
    private static Registry2<CssValue3> keywords;

    static ZeroBoundTypeRule()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Register(StringDecoder2.GetString(1580679294), ValueCatalog.Palette.ZeroBoundOption1);
        keywords.Register(StringDecoder2.GetString(1580679283), ValueCatalog.Palette.ZeroBoundOption2);
        keywords.Register(StringDecoder2.GetString(1580679174), ValueCatalog.Palette.ZeroBoundOption3);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580376895);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.ZeroBoundType;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.ZeroBoundOption2;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }

    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
    {
        // Looks up the ZeroBoundSource property's index and computes its value for the same
        // element and boundary.
        CssValue3 source = engine.ComputeValue(element, boundary, engine.GetPropertyIndex(ValueKind2.ZeroBoundSource));
        if ((CssValue3)ValueCatalog.Palette.None == source || (CssValue3)ValueCatalog.Palette.ExcludedKeyword == source)
        {
            // The declared value and index are ignored in this branch, even when the declaration
            // set one of the three keywords.
            return ValueCatalog.Palette.Standard2;
        }
        return base.ResolveValue(element, engine, boundary, declaration, value, index);
    }
}
