/*
 * A codec whose six string keys map to shared CssValue defaults, with enai returned as the
 * default. It also reports kind 101 and is not hidden. GetMap hands out the one static map to
 * every caller.
 */
using System.Runtime.CompilerServices;

internal sealed class OperatorRegistry : CodecBase
{
    private static Registry2<CssValue> map;

    /// <summary>
    /// Runs once per type before first use, so every instance sees the same six entries.
    /// </summary>
    static OperatorRegistry()
    {
        map = new Registry2<CssValue>();
        map.guzc(StringTable5.Lookup(-844704553), Registry6.Defaults.enah);
        map.guzc(StringTable5.Lookup(-844704539), Registry6.Defaults.enai);
        map.guzc(StringTable5.Lookup(-844992000), Registry6.Defaults.emzz);
        map.guzc(StringTable5.Lookup(-844704514), Registry6.Defaults.enaa);
        map.guzc(StringTable5.Lookup(-844728025), Registry6.Defaults.enaj);
        map.guzc(StringTable5.Lookup(-844704639), Registry6.Defaults.enaf);
    }

    [SpecialName]
    public override string GetLabel()
    {
        return StringTable5.Lookup(-844954232);
    }

    [SpecialName]
    public override ValueKind3 GetKind()
    {
        return (ValueKind3)101;
    }

    [SpecialName]
    public override bool IsHidden()
    {
        return false;
    }

    public override CssValue GetDefault()
    {
        return Registry6.Defaults.enai;
    }

    public override Registry2<CssValue> GetMap()
    {
        return map;
    }
}
