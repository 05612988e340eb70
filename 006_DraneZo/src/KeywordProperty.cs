/// <summary>
/// Defines a non-inherited style property whose initial value is Auto and whose keywords are Auto
/// and MinContent. ComputeValue takes an optional parsed value, falls back to the base computation
/// when there is none, and throws on negative lengths. ResolveValue keeps Auto when the element has
/// a flex or inline-flex display; for a pseudo-element it checks the parent instead. In every other
/// case Auto becomes a zero length.
/// </summary>
internal sealed class KeywordProperty : ResolverBase4
{
    /// <summary>
    /// Shared by all instances and filled once by the static constructor.
    /// </summary>
    private static readonly Registry2<CssValue3> keywords;

    static KeywordProperty()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Auto);
        keywords.Add(StringDecoder2.GetString(1580410994), ValueCatalog.Palette.MinContent);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580657905);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.MinWidth;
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

    public override CssValue3 ComputeValue(IMeasurement a, StyleEngine b)
    {
        CssValue3 c = ParseOptionalValue(a, b);
        if (c == null)
        {
            c = base.ComputeValue(a, b);
        }
        if (c is NotSupportedWriter d)
        {
            if (d is CssLength || d is CssLength3)
            {
                // Only the two length types are checked. A value such as -1 throws with its CSS
                // text, while zero and all other value kinds pass through.
                if (d.GetFloatValue(d.PrimitiveType) < 0f)
                {
                    throw CharUtils.DuplicateName(d.CSSText);
                }
            }
        }
        return c;
    }

    public override CssValue3 ResolveValue(
        Element6 a,
        StyleEngine b,
        TextBoundary c,
        CssStyleDeclaration d,
        CssValue3 e,
        int f
    )
    {
        if (e == ValueCatalog.Palette.Auto)
        {
            if (a != null && c == TextBoundary.PseudoElement)
            {
                a = a.ParentElement;
            }
            if (a != null)
            {
                // Display is computed on the chosen element with an unknown boundary, so an Auto
                // on a pseudo-element follows its parent's display.
                CssValue3 g = b.ComputeValue(a, TextBoundary.Unknown, b.GetPropertyIndex(ValueKind2.Display));
                if (g == ValueCatalog.Palette.Flex || g == ValueCatalog.Palette.InlineFlex)
                {
                    return e;
                }
            }
            return new CssLength3(0f, 5);
        }
        return base.ResolveValue(a, b, c, d, e, f);
    }
}
