/// <summary>
/// COM-visible CSSKeyframesRule. It is a named list of keyframe rules that can be appended, deleted
/// or found by key.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[lda]
[odl("CSSKeyframesRule")]
[pmt(kar.All)]
internal interface ICssKeyframesRule : ICssRule2
{
    string Name { get; }
    ICssRuleList CSSRules { get; }
    void AppendRule(string rule);
    void DeleteRule(string key);
    ICssKeyframeRule FindRule(string key);
}
