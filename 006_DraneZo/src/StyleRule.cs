using System;
using System.Diagnostics;

#nullable enable

/// <summary>
/// CSS margin rule.
/// </summary>
internal sealed class StyleRule : CssRuleBase, ICssMarginRule, ICssRule
{
    /// <summary>
    /// Style declaration of the rule.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly CssStyleDeclaration style;

    /// <summary>
    /// Rule name.
    /// </summary>
    private string? name;

    /// <summary>
    /// Rule constructor.
    /// </summary>
    /// <param name="node">Owner node.</param>
    /// <param name="parent">Parent rule.</param>
    public StyleRule(CssParent node, ICssRule? parent) : base(node, parent, 9)
    {
        // The declaration is created with this rule as its owner, so it can reach back to the rule
        // for serialization.
        style = new ChildRule(this);
    }

    public override string CSSText
    {
        // Serialization is delegated on every read; nothing is cached, so edits to Style show up
        // at once.
        get => StyleSerializer.Serialize((ICssRule)this);
    }

    /// <summary>
    /// Gets the style declaration of the rule.
    /// </summary>
    public ICssStyleDeclaration Style => style;

    /// <summary>
    /// Gets the name of the rule.
    /// </summary>
    public string? Name
    {
        get => name;
        internal set => name = value;
    }

    /// <inheritdoc />
    public override Type GetRuleType()
    {
        // Reports the margin-rule interface instead of the concrete class, so callers that match
        // on the interface type find this rule.
        return typeof(ICssMarginRule);
    }
}
