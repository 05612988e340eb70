/*
 * Script-exposed CSSKeyframesRule: a named rule that holds keyframe rules in a list, with append,
 * delete and find by key.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("CSSKeyframesRule")]
[Scope(ElementKind.Dom)]
internal interface ICssKeyframesRule : ICssRule
{
    string Name { get; }
    ICssRuleList CSSRules { get; }
    void AppendRule(string rule);
    void DeleteRule(string key);
    ICssKeyframeRule FindRule(string key);
}
