/*
 * Describes a property whose computed value depends on other properties of the same element.
 * ResolveValue first computes the element's unicode-bidi value. For any of seven palette values,
 * it returns a zero CssLength3 with 5 as its second argument. Otherwise, the base resolver runs
 * only when the declaration has a selected entry at this index. In every other case, the computed
 * direction value is returned.
 */
using System.Runtime.CompilerServices;

internal sealed class ContextualPropertyInfo : ResolverBase4
{
    private static Registry2<CssValue3> keywords;

    static ContextualPropertyInfo()
    {
        ContextualPropertyInfo.keywords = new Registry2<CssValue3>();
        // Same key and value as the first keyword of ShorthandPropertyInfo.
        keywords.fauj(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.afnf);
    }

    [SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580725995);
    }

    [SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.ekky;
    }

    [SpecialName]
    public override bool __n9d64a99af659c8417d6daca9()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Standard2;
    }

    public override Registry2<CssValue3> __nfadff5bf2873f82e5cdd3424()
    {
        return ContextualPropertyInfo.keywords;
    }

    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
    {
        CssValue3 bidi = engine.ComputeValue(element, boundary, engine.GetPropertyIndex(ValueKind2.UnicodeBidi));
        if (bidi == ValueCatalog.Palette.afss || bidi == ValueCatalog.Palette.afst || bidi == ValueCatalog.Palette.afsw || bidi == ValueCatalog.Palette.afsx || bidi == ValueCatalog.Palette.afsu || bidi == ValueCatalog.Palette.afsv || bidi == ValueCatalog.Palette.afsy)
        {
            return new CssLength3(0f, 5);
        }

        NodeState entry = declaration.FindEntryById(index);
        // A missing entry and an unselected one are treated alike. Both take the direction value
        // instead of the base resolution.
        if (entry == null || !entry.IsSelected())
        {
            return engine.ComputeValue(element, boundary, engine.GetPropertyIndex(ValueKind2.Direction));
        }
        return base.ResolveValue(element, engine, boundary, declaration, value, index);
    }
}
