/*
 * Represents a CSS import rule holding its href, the imported style sheet and a media list. The
 * href and the sheet can be set only inside the assembly. StyleSerializer produces its CSS text,
 * and the rule reports ICssImportRule as its interface.
 */
using System;

internal sealed class LinkElement3 : CssRuleBase, ICssImportRule, ICssRule
{
    private string href;
    private StyleSheet styleSheet;
    private readonly KeyedItemList media;

    /// <summary>
    /// 3 is the CSSOM type code for an import rule.
    /// </summary>
    public LinkElement3(CssParent parent, ICssRule parentRule) : base(parent, parentRule, 3)
    {
        media = new KeyedItemList();
    }

    public override string CSSText
    {
        get
        {
            return StyleSerializer.Serialize((ICssRule)this);
        }
    }

    public string Href
    {
        get
        {
            return href;
        }
        internal set { href = value; }
    }

    IStringList ICssImportRule.Media
    {
        get
        {
            return media;
        }
    }

    /// <summary>
    /// Returns the same list exposed as Media, typed for internal use.
    /// </summary>
    internal KeyedItemList GetStyleRules()
    {
        return media;
    }

    public StyleSheet StyleSheet
    {
        get
        {
            return styleSheet;
        }
        internal set { styleSheet = value; }
    }

    public override Type GetRuleInterface()
    {
        return typeof(ICssImportRule);
    }
}
