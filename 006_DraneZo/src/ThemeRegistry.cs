/// <summary>
/// A theme colour keyword source whose static registry maps three looked-up keywords to the default
/// and two alternate theme values. The registry is built once in the static constructor and shared
/// by every instance, so changes made through GetRegistry are seen by all. GetDefaultValue returns
/// the same value as the first entry.
/// </summary>
internal sealed class ThemeRegistry : ColorKeywordBase
{
    private static Registry2<CssValue> registry;

    static ThemeRegistry()
    {
        registry = new Registry2<CssValue>();
        registry.Add(StringTable5.Lookup(-844740210), Registry6.Defaults.ThemeDefault);
        registry.Add(StringTable5.Lookup(-844987594), Registry6.Defaults.ThemeFirstAlternate);
        registry.Add(StringTable5.Lookup(-844987454), Registry6.Defaults.ThemeSecondAlternate);
    }

    public override string KeyName
    {
        get { return StringTable5.Lookup(-844954474); }
    }

    public override ValueKind3 Category
    {
        get { return ValueKind3.Theme; }
    }

    public override bool IsEnabled
    {
        get { return true; }
    }

    public override CssValue GetDefaultValue()
    {
        return Registry6.Defaults.ThemeDefault;
    }

    public override Registry2<CssValue> GetRegistry()
    {
        return registry;
    }
}
