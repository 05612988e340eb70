/*
 * Models a media rule that owns a child rule list and a media list, both created empty in the
 * constructor. The getters return those same field instances, so callers edit the rule's own
 * lists. Its CSS text comes from the serializer, and rule kind 4 goes to the base.
 */
using System;
using System.Diagnostics;

internal sealed class CssStyleSheetWrapper : CssRuleBase, ICssMediaRule, ICssRule
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ContainerNode5 rules;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private KeyedItemList media;

    public CssStyleSheetWrapper(CssParent parent, ICssRule parentRule) : base(parent, parentRule, 4)
    {
        rules = new ContainerNode5();
        media = new KeyedItemList();
    }

    public override string CSSText
    {
        get
        {
            return StyleSerializer.Serialize((ICssRule)this);
        }
    }

    IStringList ICssMediaRule.Media
    {
        get
        {
            return media;
        }
    }

    /// <summary>
    /// Returns the same list as the Media property, typed as the concrete class for internal
    /// callers.
    /// </summary>
    internal KeyedItemList GetDeclarations()
    {
        return media;
    }

    public ICssRuleList CSSRules
    {
        get
        {
            return rules;
        }
    }

    public override Type GetRuleInterface()
    {
        return typeof(ICssMediaRule);
    }
}
