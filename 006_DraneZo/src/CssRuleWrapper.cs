/*
 * Wraps a rule that carries a key text and a style declaration. Reading CSSText serializes the
 * whole rule through CssSerializer, but assigning it always throws NotSupportedException, so
 * changes go through the internal KeyText setter or through the Style view.
 */
using System;

internal sealed class CssRuleWrapper : StyleBase, ICssStyle, ICssRule
{
    private string keyText;

    private ICssStyleDeclaration2 style;

    public CssRuleWrapper(IStyleSheet styleSheet, ICssRule parentRule)
        : base(styleSheet, parentRule, 7)
    {
        // The view is built once here and given this rule, so every read of Style returns the same
        // object.
        this.style = new StyleCollectionView(this);
    }

    public override string CSSText
    {
        get
        {
            return CssSerializer.Serialize((ICssRule)this);
        }
        set
        {
            throw new NotSupportedException();
        }
    }

    public string KeyText
    {
        get
        {
            return this.keyText;
        }
        internal set
        {
            this.keyText = value;
        }
    }

    public ICssStyleDeclaration2 Style
    {
        get
        {
            return this.style;
        }
    }

    public override Type GetInterfaceType()
    {
        return typeof(ICssStyle);
    }
}
