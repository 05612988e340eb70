/*
 * Describes a style sheet exposed to COM, adding an owner rule, a rule list, and rule insertion
 * and deletion by index; each ApiName attribute gives the member's script-facing name.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomAttribute]
[ApiName("CSSStyleSheet")]
[ComponentVersion(AttributeTarget.Level3)]
interface ICssStyleSheet : IStyleSheet {
    [ApiName("ownerRule")]
    [Legacy]
    ICSSRule OwnerRule { get; }

    [ApiName("cssRules")]
    ICssRuleList CssRules { get; }

    [ApiName("insertRule")]
    long InsertRule(string rule, int index);

    [ApiName("deleteRule")]
    void DeleteRule(int index);
}
