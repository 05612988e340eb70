/// <summary>
/// A CSS rule whose text is stored and returned exactly as set, and which carries a constant
/// rule-type number of 7.
/// </summary>
[Scriptable, Tag("")]
internal class ColorProfileCssRule : RuleItem
{
    private string cssText;

    [Tag("COLOR_PROFILE_RULE")]
    public ushort ColorProfileRule = 7;

    public ColorProfileCssRule(StyleSheet ownerStyleSheet, ICssRule ownerRule, short type) : base(ownerStyleSheet, ownerRule, type)
    {
    }

    public override string CSSText
    {
        get => cssText;
        set => cssText = value;
    }

    public override System.Type GetRuleType() => typeof(ColorProfileCssRule);
}
