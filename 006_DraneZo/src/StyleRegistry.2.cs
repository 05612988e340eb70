/// <summary>
/// A style value parser whose keyword registry maps two looked-up keywords to the default and
/// alternate style values. The registry is static and built once by the static constructor, so
/// GetRegistry returns one shared instance to every parser. The default value equals the first
/// entry.
/// </summary>
internal sealed class StyleRegistry : ValueTokenParser
{
    private static Registry2<CssValue> registry;

    static StyleRegistry()
    {
        registry = new Registry2<CssValue>();
        registry.Add(StringTable5.Lookup(-844725559), Registry6.Defaults.StyleDefault);
        registry.Add(StringTable5.Lookup(-844987344), Registry6.Defaults.StyleAlternate);
    }

    public override string KeyName
    {
        get { return StringTable5.Lookup(-844954724); }
    }

    public override ValueKind3 Category
    {
        get { return ValueKind3.Style; }
    }

    public override bool IsEnabled
    {
        get { return true; }
    }

    public override CssValue GetDefaultValue()
    {
        return Registry6.Defaults.StyleDefault;
    }

    public override Registry2<CssValue> GetRegistry()
    {
        return registry;
    }
}
