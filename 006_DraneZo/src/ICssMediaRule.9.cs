/// <summary>
/// COM-visible ICSSRule extension tagged CSSMediaRule with JsAccess Full, exposing a media string
/// list and a rule list plus insert and delete by long index.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[global::ComVisibleAttribute]
[CssName("CSSMediaRule")]
[JsAccess(JsExposureKind.Full)]
internal interface ICssMediaRule : ICSSRule
{
    /// <summary>
    /// Each CssName attribute gives its member the lower-camel name it carries outside C#, here
    /// media, cssRules, insertRule and deleteRule.
    /// </summary>
    [CssName("media")]
    IStringList Media { get; }

    [CssName("cssRules")]
    ICssRuleList CssRules { get; }

    [CssName("insertRule")]
    long InsertRule(string rule, long index);

    [CssName("deleteRule")]
    void DeleteRule(long index);
}
