/// <summary>
/// Serialized as CSSStyleSheet, it exposes an owner rule and a rule list, and it inserts or deletes
/// rules by index.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exclude]
[SerialName("CSSStyleSheet")]
[Provider(ProviderKind.Dom)]
internal interface IStyleSheet2 : IMediaRule
{
    [SerialName("ownerRule")]
    [pcp]
    ICssRule2 OwnerRule
    {
        get;
    }

    [SerialName("cssRules")]
    ICssRuleList CssRules
    {
        get;
    }

    [SerialName("insertRule")]
    long InsertRule(string rule, int index);

    [SerialName("deleteRule")]
    void DeleteRule(int index);
}
