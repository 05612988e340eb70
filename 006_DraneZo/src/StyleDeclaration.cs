using System;
using System.Diagnostics;

/// <summary>
/// Represents a CSS charset rule.
/// </summary>
internal sealed class StyleDeclaration : CssRuleBase, ICssCharsetRule, ICssRule
{
    /// <summary>
    /// Encoding of the rule
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string encoding = string.Empty;

    /// <summary>
    /// Initializes a new instance of the <see cref="StyleDeclaration"/> class.
    /// </summary>
    /// <param name="parent">Parent object</param>
    /// <param name="parentRule">Parent rule</param>
    public StyleDeclaration(CssParent parent, ICssRule parentRule)
        : base(parent, parentRule, 2)
    {
    }

    /// <summary>
    /// Gets or sets the CSS text.
    /// </summary>
    /// <value>The CSS text.</value>
    public override string CSSText
    {
        // Reading the text serializes the rule on each call; assigning it is not supported and
        // always throws.
        get { return StyleSerializer.Serialize((ICssRule)this); }
        set { throw new NotImplementedException(); }
    }

    /// <summary>
    /// Encoding named by the rule
    /// </summary>
    public string Encoding
    {
        // Starts as an empty string rather than null, so readers can use it without a null check.
        get { return this.encoding; }
        set { this.encoding = value; }
    }

    /// <summary>
    /// Gets the type of the CSS content.
    /// </summary>
    /// <returns>The rule interface type</returns>
    public override Type __n3f812deee7c3ee41e296e983()
    {
        // Reports the charset rule interface so callers can tell this rule apart from other rule
        // kinds.
        return typeof(ICssCharsetRule);
    }
}
