/// <summary>
/// Keeps one static registry that the static constructor fills with five entries, each pairing a
/// looked-up string with a Registry6.Defaults value. GetLookup returns that shared registry and
/// GetDefaultKey returns the first value registered. The provider reports value kind 233 and is
/// never hidden.
/// </summary>
internal sealed class EnumLookupProvider : ColorKeywordBase
{
    static Registry2<CssValue> m_values = new Registry2<CssValue>();

    static EnumLookupProvider()
    {
        m_values.guzc(StringTable5.Lookup(-844740210), Registry6.Defaults.emyp);
        m_values.guzc(StringTable5.Lookup(-844724744), Registry6.Defaults.engf);
        m_values.guzc(StringTable5.Lookup(-844988638), Registry6.Defaults.engg);
        m_values.guzc(StringTable5.Lookup(-844736838), Registry6.Defaults.emyw);
        m_values.guzc(StringTable5.Lookup(-844726658), Registry6.Defaults.emzd);
    }

    public override string GetSourceName()
    {
        return StringTable5.Lookup(-844676636);
    }

    public override ValueKind3 GetValueKind()
    {
        return (ValueKind3)233;
    }

    public override bool IsHidden()
    {
        return false;
    }

    public override CssValue GetDefaultKey()
    {
        return Registry6.Defaults.emyp;
    }

    public override Registry2<CssValue> GetLookup()
    {
        return m_values;
    }
}
