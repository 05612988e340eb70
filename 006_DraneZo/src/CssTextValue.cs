/*
 * Wraps a fixed identifier string as a computed CSS value whose text is that string and cannot be
 * assigned. Instances carry type code 21 from Create or 23 from CreateWide, and two instances are
 * equal only when both CSSValueType and identifier match.
 */
using System;

internal sealed class CssTextValue : ComputedValue
{
    private readonly string ident;

    internal CssTextValue(string ident) : this(ident, 21)
    {
        this.ident = ident;
    }

    internal CssTextValue(string ident, ushort type) : base(type)
    {
        this.ident = ident;
    }

    public static CssTextValue Create(string ident)
    {
        return new CssTextValue(ident);
    }

    public static CssTextValue CreateWide(string ident)
    {
        return new CssTextValue(ident, 23);
    }

    public override string CSSText
    {
        get
        {
            return ident;
        }
        set
        {
            ErrorHelper.ThrowErrorCode15();
        }
    }

    public override string GetCssText()
    {
        return ident;
    }

    protected override bool __n1edef9f1220572798b0d7b9b(CssValue obj)
    {
        CssTextValue value = obj as CssTextValue;
        if (value == null)
        {
            return false;
        }
        if (this == value)
        {
            return true;
        }
        // The identifier comparison is ordinal and case-sensitive, so values differing only in
        // letter case are unequal.
        return CSSValueType.Equals(value.CSSValueType) && ident.Equals(value.ident);
    }
}
