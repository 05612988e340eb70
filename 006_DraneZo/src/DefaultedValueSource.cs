/// <summary>
/// Value source for a font name, created inactive and disabled. Evaluate starts from a fixed
/// decoded key. It switches to the font name when UtilityHelpers.Contains matches a formatted form
/// of the name against the ignore string. For one particular decoded name, it instead reads
/// property text from the target's context. Each later match overrides the earlier result.
/// </summary>
internal sealed class DefaultedValueSource : ModelBase
{
    private string ignoreName = StringDecoder2.GetString(1580694192);

    public DefaultedValueSource(string fntName, ReportElement perFont)
    {
        fontName = fntName;
        target = perFont;
        key = StringDecoder2.GetString(1580722351);
        isActive = false;
        isEnabled = false;
    }

    public override void Evaluate()
    {
        result = key;
        if (UtilityHelpers.Contains(ignoreName, string.Format(StringDecoder2.GetString(1580691177), this.fontName), true))
        {
            result = fontName;
        }
        if (fontName.Equals(StringDecoder2.GetString(1580722336)))
        {
            result = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580691507));
        }
    }

    public override void __nf63639a1497252807e5ada94(ReportElement perFont)
    {
    }
}
