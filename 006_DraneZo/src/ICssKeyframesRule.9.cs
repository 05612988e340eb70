/// <summary>
/// Exposes a CSS keyframes rule under the DOM name CSSKeyframesRule: a read-only name and rule
/// list, plus appending a rule from text and deleting or finding one by key.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("CSSKeyframesRule")]
[ComVisible(CompatibilityLevel.Full)]
internal interface ICssKeyframesRule : ICssRule
{
    string Name { get; }
    ICssRuleList CSSRules { get; }
    void AppendRule(string rule);
    void DeleteRule(string key);
    ICssKeyframeRule FindRule(string key);
}
