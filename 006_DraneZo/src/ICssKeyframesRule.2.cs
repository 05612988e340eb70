/// <summary>
/// Script-bound view of a keyframes rule: it has a name and a rule list. Its append, delete and
/// find calls each take a single string.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("CSSKeyframesRule")]
[ElementType(ElementKind.Interface)]
internal interface ICssKeyframesRule : ICssRule
{
    //
    // Properties
    //
    string Name { get; }

    ICssRuleList CSSRules { get; }

    //
    // Instance methods
    //
    void AppendRule(string p0);

    void DeleteRule(string p0);

    ICssKeyframeRule FindRule(string p0);
}
