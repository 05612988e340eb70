/*
 * Script-facing CSSRule contract giving a rule's numeric type, its readable and writable text, and
 * its owning style sheet and parent rule.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Element]
[BindingName("CSSRule")]
[ComPolicy(CompatibilityMode.Full)]
internal interface ICssRule
{
    [BindingName("type")]
    short RuleType { get; }

    [BindingName("cssText")]
    string CssText { get; set; }

    [BindingName("parentStyleSheet")]
    ICssStyleSheet ParentSheet { get; }

    [BindingName("parentRule")]
    ICssRule ParentRule { get; }
}
