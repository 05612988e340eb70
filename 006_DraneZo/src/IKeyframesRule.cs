using System.Runtime.InteropServices;

[ComVisible(true)]
[Element]
[BindingName("CSSKeyframesRule")]
[ComPolicy(CompatibilityMode.Scriptable)]
internal interface IKeyframesRule : ICssRule
{
    string Name { get; }
    CSSRuleList CSSRules { get; }
    void DeleteRule(string key);
    void InsertRule(string rule);
    ICssStyle GetRule(string key);
}
