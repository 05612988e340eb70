/*
 * COM-visible, DOM-named CSSMediaRule extending ICssRule, with a media list, a nested rule list,
 * and insertion and deletion of rules by long index; InsertRule also returns a long.
 */
using System.Runtime.InteropServices;

[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("CSSMediaRule")]
[ComVisible(CompatibilityLevel.Full)]
internal interface ICssMediaRule : ICssRule
{
    [DomName("media")]
    IStringList Media { get; }

    [DomName("cssRules")]
    ICssRuleList CssRules { get; }

    [DomName("insertRule")]
    long InsertRule(string p0, long p1);

    [DomName("deleteRule")]
    void DeleteRule(long p0);
}
