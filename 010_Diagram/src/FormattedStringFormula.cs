/// <summary>
/// A record built with base arguments 0x03 and 1 whose text is a fixed format string filled with
/// the passed strings.
/// </summary>
internal sealed class FormattedStringFormula : RecordBase
{
    public FormattedStringFormula()
        : base(0x03, 1)
    {
    }

    public override string FormatText(params string[] spaces)
    {
        return string.Format(pt.GetString2(-231457756), (object[])spaces);
    }
}
