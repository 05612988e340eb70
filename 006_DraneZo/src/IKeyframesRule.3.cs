/// <summary>
/// Name has no setter, and SetName is the only member here that changes it. AppendRule and FindRule
/// take keyframe text as a string, so parsing happens in the implementation.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomAttribute]
[ApiNameAttribute("CSSKeyframesRule")]
[ComponentVersion(AttributeTarget.Version3)]
internal interface IKeyframesRule : ICSSRule
{

    /// <summary>
    /// A string representing the name of the keyframes rule.
    /// </summary>
    /// <see href="https://developer.mozilla.org/en-US/docs/Web/API/CSSKeyframesRule/name" />
    string Name { get; }

    /// <summary>
    /// A CSSRuleList of all the CSSKeyframeRules in the keyframes rule.
    /// </summary>
    /// <see href="https://developer.mozilla.org/en-US/docs/Web/API/CSSKeyframesRule/cssRules" />
    ICssRuleList CSSRules { get; }

    /// <summary>
    /// Sets the name of the keyframes rule.
    /// </summary>
    /// <see href="https://developer.mozilla.org/en-US/docs/Web/API/CSSKeyframesRule/name" />
    void SetName(string name);

    /// <summary>
    /// Appends a new keyframe to the rule.
    /// </summary>
    /// <see href="https://developer.mozilla.org/en-US/docs/Web/API/CSSKeyframesRule/appendRule" />
    void AppendRule(string rule);

    /// <summary>
    /// Returns the CSSKeyframeRule matching the specified keyframeText.
    /// </summary>
    /// <see href="https://developer.mozilla.org/en-US/docs/Web/API/CSSKeyframesRule/findRule" />
    byv FindRule(string keyframeText);
}
