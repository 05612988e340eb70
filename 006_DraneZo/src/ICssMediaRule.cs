/*
 * Exposes a CSS media rule to script: its media list, its nested rules, and insertion and deletion
 * of rules by index.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[DomName("CSSMediaRule")]
[ApiVersion(ApiVersionKind.Level3)]
interface ICssMediaRule : ICssRule
{

    [DomName("media")]
    IStringCollection Media { get; }

    [DomName("cssRules")]
    ICssRuleList CssRules { get; }

    /// <summary>
    /// Both the index and the result are long rather than int.
    /// </summary>
    [DomName("insertRule")]
    long InsertRule(string rule, long index);

    [DomName("deleteRule")]
    void DeleteRule(long index);
}
