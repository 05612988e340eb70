/*
 * A CSS rule that stores its CSSText as given, with no parsing on get or set, and reports
 * MarkedContentNode as its target type.
 */
using System;
using System.Diagnostics;

internal sealed class StyleDeclaration : CssRule2, MarkedContentNode, ICssRule
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string cssText;

    public override string CSSText
    {
        get
        {
            return this.cssText;
        }
        set
        {
            this.cssText = value;
        }
    }

    public override Type GetTargetType()
    {
        return typeof(MarkedContentNode);
    }
}
