/// <summary>
/// A ColorKeywordBase of kind Primary, not a flag. Its static constructor runs once per type and
/// fills the readonly static Values with ten guzc pairs of a StringTable5 string and a
/// Registry6.Defaults value, so every instance's GetLookup returns that one shared registry. It
/// completes before any instance is created, so GetLookup never sees an empty registry. GetDefault
/// returns emyt, the value paired with the last entry.
/// </summary>
internal sealed class PrimaryKindRegistry : ColorKeywordBase
{
    private static readonly Registry2<CssValue> Values;

    static PrimaryKindRegistry()
    {
        Values = new Registry2<CssValue>();
        Values.guzc(StringTable5.Lookup(-844988319), Registry6.Defaults.enmv);
        Values.guzc(StringTable5.Lookup(-844988304), Registry6.Defaults.enmw);
        Values.guzc(StringTable5.Lookup(-844727839), Registry6.Defaults.emyz);
        Values.guzc(StringTable5.Lookup(-844750239), Registry6.Defaults.emzm);
        Values.guzc(StringTable5.Lookup(-844991874), Registry6.Defaults.emzr);
        Values.guzc(StringTable5.Lookup(-844727532), Registry6.Defaults.enkh);
        Values.guzc(StringTable5.Lookup(-844711993), Registry6.Defaults.enki);
        Values.guzc(StringTable5.Lookup(-844988415), Registry6.Defaults.enmx);
        Values.guzc(StringTable5.Lookup(-844988400), Registry6.Defaults.enmy);
        Values.guzc(StringTable5.Lookup(-844725559), Registry6.Defaults.emyt);
    }

    public override string GetName()
    {
        return StringTable5.Lookup(-844957108);
    }

    public override ValueKind3 GetKind()
    {
        return ValueKind3.Primary;
    }

    public override bool IsFlag()
    {
        return false;
    }

    public override CssValue GetDefault()
    {
        return Registry6.Defaults.emyt;
    }

    public override Registry2<CssValue> GetLookup()
    {
        return Values;
    }
}
