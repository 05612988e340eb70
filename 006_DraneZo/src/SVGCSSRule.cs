/// <summary>
/// A scriptable CSS rule whose text is stored and returned unchanged through CSSText; construction
/// is passed entirely to the base CssRule.
/// </summary>
[Scriptable]
[ScriptName("SVGCSSRule")]
internal class SvgCssRule : CssRule
{
    private string __cssText;

    [ScriptName("COLOR_PROFILE_RULE")]
    public ushort ColorProfileRuleType = 7;

    public SvgCssRule(ICssStyleSheet parentStyleSheet, SourceLocation parentRule, short type) : base(parentStyleSheet, parentRule, type)
    {
    }

    public override string CSSText
    {
        get
        {
            return this.__cssText;
        }

        set
        {
            this.__cssText = value;
        }
    }

    /// <summary>
    /// Returns a fixed type, so a subclass that does not override this still reports SvgCssRule.
    /// </summary>
    public override System.Type GetSourceType()
    {
        return typeof(SvgCssRule);
    }
}
