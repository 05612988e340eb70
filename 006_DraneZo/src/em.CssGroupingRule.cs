/*
 * A keyframes-style CSS rule that holds a name and a child rule list. Its text comes from
 * StyleSerializer, and it reports ICssKeyframesRule as its interface type.
 */
using System;

internal sealed class CssGroupingRule : CssRuleBase, ICssKeyframesRule, ICssRule
{
    private string name;
    private ContainerNode5 rules;

    /// <summary>
    /// Passes 7 as the rule type code to the base and starts with an empty child list, which
    /// CSSRules exposes directly.
    /// </summary>
    public CssGroupingRule(CssParent parent, ICssRule parentRule) : base(parent, parentRule, 7) => this.rules = new ContainerNode5();

    public override string CSSText
    {
        get => StyleSerializer.Serialize((ICssRule)this);
    }

    public string Name
    {
        get => this.name;
        internal set => this.name = value;
    }

    public ICssRuleList CSSRules => this.rules;

    /// <summary>
    /// AppendRule, DeleteRule and FindRule all throw NotSupportedException, so the child list can't
    /// be changed or searched through these methods.
    /// </summary>
    public void AppendRule(string rule) => throw new NotSupportedException();

    public void DeleteRule(string key) => throw new NotSupportedException();

    public ICssKeyframeRule FindRule(string key) => throw new NotSupportedException();

    public override Type GetInterfaceType() => typeof(ICssKeyframesRule);
}
