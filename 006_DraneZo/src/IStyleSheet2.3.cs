/// <summary>
/// CSSStyleSheet surface with an owner rule, a rule list, and insertRule and deleteRule by index.
/// insertRule takes an int index but returns a long.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomInterface]
[DomName("CSSStyleSheet")]
[Exposure(ExposureLevel.All)]
internal interface IStyleSheet2 : IStyleSheetNode {
    [DomName("ownerRule")]
    [mob]
    ICssRule OwnerRule {
        get;
    }

    [DomName("cssRules")]
    ICssRuleList CssRules {
        get;
    }

    [DomName("insertRule")]
    long InsertRule(string rule, int index);

    [DomName("deleteRule")]
    void DeleteRule(int index);
}
