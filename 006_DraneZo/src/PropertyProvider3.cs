/// <summary>
/// Describes a keyword-kind value type whose allowed values come from a fixed table of thirteen
/// presets. Its display name and default come from the same shared sources. The static constructor
/// fills one registry once for the type, and GetPresetTable hands that single instance to every
/// caller.
/// </summary>
internal sealed class PropertyProvider3 : ColorKeywordBase
{
    private static readonly Registry2<CssValue> presets;

    static PropertyProvider3()
    {
        // The registry is built once, before any member is used, so every instance shares these
        // thirteen entries in this registration order.
        presets = new Registry2<CssValue>();
        presets.Register(StringTable5.Lookup(-844740210), Registry6.Defaults.Preset1);
        presets.Register(StringTable5.Lookup(-844725559), Registry6.Defaults.Preset2);
        presets.Register(StringTable5.Lookup(-844991874), Registry6.Defaults.Preset3);
        presets.Register(StringTable5.Lookup(-844750239), Registry6.Defaults.Preset4);
        presets.Register(StringTable5.Lookup(-844727839), Registry6.Defaults.Preset5);
        presets.Register(StringTable5.Lookup(-844727532), Registry6.Defaults.Preset6);
        presets.Register(StringTable5.Lookup(-844711993), Registry6.Defaults.Preset7);
        presets.Register(StringTable5.Lookup(-844988415), Registry6.Defaults.Preset8);
        presets.Register(StringTable5.Lookup(-844988400), Registry6.Defaults.Preset9);
        presets.Register(StringTable5.Lookup(-844736838), Registry6.Defaults.Preset10);
        presets.Register(StringTable5.Lookup(-844726658), Registry6.Defaults.Preset11);
        presets.Register(StringTable5.Lookup(-844988319), Registry6.Defaults.Preset12);
        presets.Register(StringTable5.Lookup(-844988304), Registry6.Defaults.Preset13);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string DisplayName()
    {
        return StringTable5.Lookup(-844955263);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 Kind()
    {
        return ValueKind3.Keyword;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsHidden()
    {
        return false;
    }

    public override CssValue DefaultValue()
    {
        // The default is the same object that is registered second in the preset table, so it is
        // also one of the listed choices.
        return Registry6.Defaults.Preset2;
    }

    public override Registry2<CssValue> GetPresetTable()
    {
        // Returns the shared static registry itself rather than a new one, so anything later
        // registered through it is seen by every user of this type.
        return presets;
    }
}
