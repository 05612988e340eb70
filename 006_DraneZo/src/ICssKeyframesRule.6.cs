/// <summary>
/// COM-visible script interface CSSKeyframesRule with a read-only name and rule list, plus methods
/// to rename, append a rule from text and find one.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[AccessHint]
[ScriptName("CSSKeyframesRule")]
[ComInterfaceType((ComponentPriority)3)]
interface ICssKeyframesRule : ICssRule
{
    string Name { get; }
    aaql CSSRules { get; }
    void SetName(string p0);
    void AppendRule(string p0);
    ICssKeyframeRule FindRule(string p0);
}
