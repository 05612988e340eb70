/*
 * Defines a non-inherited style property whose value type is NonNegativeLength; its default,
 * aeh.aek.aiph, is also registered in the static registry under a resource-string key.
 */
using System.Drawing.Drawing2D;

internal sealed class StyleProperty : StyleBase
{
    private static Registry<CssValue> registry;

    static StyleProperty()
    {
        registry = new Registry<CssValue>();
        registry.dxvr(ResourceStrings.gsqx(643888052), aeh.aek.aiph);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string __n964fcf11f971bb7c6bbce8ca()
    {
        return ResourceStrings.gsqx(643885699);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override lrl GetValueType()
    {
        return lrl.NonNegativeLength;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue GetDefault()
    {
        return aeh.aek.aiph;
    }

    public override Registry<CssValue> __n19919b5d1bede047377b4c84()
    {
        return registry;
    }

    public override CssValue Validate(IChainable2 target, StyleOptions options)
    {
        // cqnt is tried first; base validation runs only when it returns null.
        CssValue value = cqnt(target, options);
        if (value == null)
        {
            value = base.Validate(target, options);
        }
        ValueHolder holder = value as ValueHolder;
        // Only ColorValue or PathValue holders are range-checked: a negative number read for their
        // primitive type throws the exception ErrorFactory.aigg builds from the CSS text, while
        // zero passes.
        if (holder != null && (holder is ColorValue || holder is PathValue))
        {
            if (holder.__n4bb35c6f85ac216ba15baf40(holder.PrimitiveType) < 0f)
            {
                throw ErrorFactory.aigg(holder.CSSText);
            }
        }
        return value;
    }
}
