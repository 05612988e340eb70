/// <summary>
/// Sets effectiveKey on each Apply: it falls back to the key set in the constructor, and switches
/// to the override's name when _pattern contains the name wrapped on both sides by the same decoded
/// delimiter string.
/// </summary>
internal sealed class PatternOverride : ModelBase
{
    private string _pattern = StringDecoder2.GetString(1580660143);

    public PatternOverride(string name, ReportElement element)
    {
        this.name = name;
        target = element;
        isActive = true;
        key = StringDecoder2.GetString(1580722351);
        isEnabled = false;
    }

    public override void Apply()
    {
        effectiveKey = key;
        if (UtilityHelpers.Contains(_pattern, StringDecoder2.GetString(1580709144) + name + StringDecoder2.GetString(1580709144), true))
        {
            effectiveKey = name;
        }
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }
}
