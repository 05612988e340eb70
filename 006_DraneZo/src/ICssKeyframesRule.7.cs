/// <summary>
/// COM-visible rule type that extends ICSSRule, is tagged with the CSS name CSSKeyframesRule and
/// JsAccess Full, and exposes a name and a rule list, plus add, delete and find operations that
/// take strings.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[global::ComVisibleAttribute]
[CssName("CSSKeyframesRule")]
[JsAccess(JsExposureKind.Full)]
internal interface ICssKeyframesRule : ICSSRule
{
    string Name { get; }
    ICssRuleList CSSRules { get; }

    void AppendRule(string rule);

    void DeleteRule(string key);

    ICssKeyframeRule FindRule(string key);
}
