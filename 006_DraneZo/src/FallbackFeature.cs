/// <summary>
/// Describes a hidden style property of kind 211. It resolves values through the base class but
/// rejects negative numbers of two value types. When it resolves at an index, it substitutes the
/// value of property 215 unless the declaration has an accepting entry at that index.
/// </summary>
internal sealed class FallbackFeature : fun
{
    public override string GetDisplayName()
    {
        return StringTable.agcb(1671147784);
    }

    public override CssPropertyName GetKind()
    {
        return (CssPropertyName)211;
    }

    public override bool IsVisible()
    {
        return false;
    }

    public override CssValue GetDefault()
    {
        return Catalog.puu.ecio;
    }

    public override CssValue Resolve(ITokenValue token, StringPool pool)
    {
        CssValue value = base.Resolve(token, pool);
        CssValue2 typed = value as CssValue2;
        if (typed != null)
        {
            // Only rfy and wyp values are range-checked, so other typed values pass through even
            // when negative.
            if (typed is rfy || typed is wyp)
            {
                // Zero is allowed. A value such as -1 throws with its CSS text.
                if (typed.GetFloat(typed.PrimitiveType) < 0f)
                {
                    throw tmr.ewkd(typed.CSSText);
                }
            }
        }
        return value;
    }

    public override CssValue ResolveAt(Node node, StringPool pool, pwn context, CssStyleDeclaration declaration, CssValue value, int index)
    {
        CssPropertyEntry entry = declaration.FindEntry(index);
        // A missing entry and an entry whose ccfq() is false both take the fallback path.
        if (entry == null || !entry.ccfq())
        {
            return pool.evdn(node, context, pool.evdi((CssPropertyName)215));
        }
        return base.ResolveAt(node, pool, context, declaration, value, index);
    }
}
