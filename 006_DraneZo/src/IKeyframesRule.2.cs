/*
 * CSS keyframes rule with a name, a rule list, and calls to append, delete and find keyframe rules
 * by string.
 */
using System.Runtime.InteropServices;

#pragma warning disable 1591

[ComVisible(true)]
[ElementMarker]
[Config(ElementFlags.Visible | ElementFlags.Scriptable)]
[DomName("CSSKeyframesRule")]
internal interface IKeyframesRule : ICssRule2
{
    string Name { get; }

    ICSSRuleList CSSRules { get; }

    void AppendRule(string rule);

    void DeleteRule(string key);

    ICSSKeyframeRule FindRule(string key);
}
