/*
 * DOM-exposed CSSKeyframesRule: a named rule holding child rules that can be appended, deleted or
 * looked up by key.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[DomName("CSSKeyframesRule")]
[Exposure(ExposureLevel.All)]
internal interface ICssKeyframesRule : ICssRule {
    string Name {
        get;
    }
    ICssRuleList CSSRules {
        get;
    }
    void AppendRule(string rule);
    void DeleteRule(string key);
    aauy FindRule(string key);
}
