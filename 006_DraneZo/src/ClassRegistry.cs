/// <summary>
/// Keyword-valued property description that is always enabled and defaults to Auto. It exposes one
/// shared registry of four keyword values, None, Both, Inline and Auto, each stored under a name
/// from the string table.
/// </summary>
internal sealed class ClassRegistry : ColorKeywordBase
{
    private static Registry2<CssValue> values;

    /// <summary>
    /// Runs once before first use, so every caller of GetRegistry shares the same filled instance.
    /// </summary>
    static ClassRegistry()
    {
        values = new Registry2<CssValue>();
        values.Add(StringTable5.Lookup(-844740210), Registry6.Defaults.None);
        values.Add(StringTable5.Lookup(-844727532), Registry6.Defaults.Both);
        values.Add(StringTable5.Lookup(-844711993), Registry6.Defaults.Inline);
        values.Add(StringTable5.Lookup(-844747028), Registry6.Defaults.Auto);
    }

    public override string GetLabel()
    {
        return StringTable5.Lookup(-844952342);
    }

    public override ValueKind3 GetKind()
    {
        return ValueKind3.Keyword;
    }

    public override bool IsEnabled()
    {
        return true;
    }

    public override CssValue GetDefaultValue()
    {
        return Registry6.Defaults.Auto;
    }

    public override Registry2<CssValue> GetRegistry()
    {
        return values;
    }
}
