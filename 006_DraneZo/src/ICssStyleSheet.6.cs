/*
 * COM-visible CSS style sheet that extends IStyleSheet with its owner rule, its rule list, and
 * insertion and deletion of rules by index.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ElementMarker]
[ElementName("CSSStyleSheet")]
[ExtensionKind(ElementKind.Interface)]
internal interface ICssStyleSheet : IStyleSheet
{
    [ElementName("ownerRule")]
    [yuu]
    ICssRule OwnerRule { get; }

    [ElementName("cssRules")]
    ICssRuleList CssRules { get; }

    [ElementName("insertRule")]
    long InsertRule(string rule, int index);

    [ElementName("deleteRule")]
    void DeleteRule(int index);
}
