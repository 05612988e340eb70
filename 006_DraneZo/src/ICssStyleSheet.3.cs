/*
 * Declares a COM-visible stylesheet tagged with fxe names such as CSSStyleSheet and insertRule. It
 * exposes the owner rule and the rule list, and inserts or deletes rules by index.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[vgw]
[fxe("CSSStyleSheet")]
[jcd((oad)3)]
internal interface ICssStyleSheet : zns
{
    [fxe("ownerRule")]
    [jwx]
    CssRule OwnerRule { get; }

    [fxe("cssRules")]
    ICssRuleList CssRules { get; }

    [fxe("insertRule")]
    long InsertRule(string rule, int index);

    [fxe("deleteRule")]
    void DeleteRule(int index);
}
