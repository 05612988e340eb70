/*
 * Exposes a CSS rule under the serial name CSSRule: a short rule type, read-write text, the owning
 * style sheet and a parent rule.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exclude]
[SerialName("CSSRule")]
[Provider(ProviderKind.Abstract)]
internal interface ICssRule2
{
    [SerialName("type")]
    short RuleType { get; }

    [SerialName("cssText")]
    string CssText { get; set; }

    [SerialName("parentStyleSheet")]
    IStyleSheet2 ParentStyleSheet { get; }

    [SerialName("parentRule")]
    ICssRule2 ParentRule { get; }
}
