/*
 * Holds one CSS operator-like token (an attribute match operator, the column combinator, or an
 * HTML comment delimiter) together with a text span, and turns the token kind back into its
 * operator text.
 */
using System;
using System.ComponentModel;

internal sealed class AttributeSelector : Token
{
    private readonly TextSpan value;
    private readonly CssTokenKind tokenKind;

    public AttributeSelector(TextSpan value, CssTokenKind type)
    {
        // Only these eight kinds are accepted, so every instance built here can be rendered by
        // GetOperator; any other kind fails at construction rather than later.
        if (type != CssTokenKind.IncludeMatchToken && type != CssTokenKind.DashMatchToken && type != CssTokenKind.PrefixMatchToken && type != CssTokenKind.SuffixMatchToken && type != CssTokenKind.SubstringMatchToken && type != CssTokenKind.ColumnToken && type != CssTokenKind.CdoToken && type != CssTokenKind.CdcToken)
            throw new InvalidEnumArgumentException(nameof(type), (int) type, type.GetType());
        this.tokenKind = type;
        this.value = value;
    }

    public TextSpan GetValue()
    {
        return this.value;
    }

    public CssTokenKind GetTokenKind()
    {
        return this.tokenKind;
    }

    public string GetOperator()
    {
        switch (this.tokenKind)
        {
            case CssTokenKind.IncludeMatchToken:
                return "~=";
            case CssTokenKind.DashMatchToken:
                return "|=";
            case CssTokenKind.PrefixMatchToken:
                return "^=";
            case CssTokenKind.SuffixMatchToken:
                return "$=";
            case CssTokenKind.SubstringMatchToken:
                return "*=";
            case CssTokenKind.ColumnToken:
                return "||";
            case CssTokenKind.CdoToken:
                return "<!--";
            case CssTokenKind.CdcToken:
                return "-->";
            default:
                // The constructor admits only the kinds handled above, so this branch can only be
                // reached for a kind outside that list.
                throw new InvalidOperationException(string.Format("Unknown token type: {0}", (object) this.tokenKind));
        }
    }

    /// <summary>
    /// Renders only the operator, never the stored span, so an IncludeMatchToken prints "~="
    /// whatever text the span covers.
    /// </summary>
    public override string ToString()
    {
        return this.GetOperator();
    }
}
