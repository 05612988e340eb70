/// <summary>
/// A record whose text fills one fixed template with the given strings.
/// </summary>
internal sealed class StringFormatter : RecordBase
{
    public StringFormatter()
        : base(18)
    {
    }

    public override string FormatText(params string[] objects)
    {
        return string.Format(StringTable.GetString2(-231421945), objects);
    }
}
