/// <summary>
/// A ColorKeywordBase of kind Secondary, not a flag, whose static Registry2 gets two guzc entries,
/// mapped to emyp and enlo, once in the static constructor; GetLookup shares that instance with
/// every caller and GetDefault returns enlo.
/// </summary>
internal sealed class SecondaryKindRegistry : ColorKeywordBase
{
    private static Registry2<CssValue> Values;

    static SecondaryKindRegistry()
    {
        Values = new Registry2<CssValue>();
        Values.guzc(StringTable5.Lookup(-844740210), Registry6.Defaults.emyp);
        Values.guzc(StringTable5.Lookup(-844986858), Registry6.Defaults.enlo);
    }

    public override string GetName()
    {
        return StringTable5.Lookup(-844954464);
    }

    public override ValueKind3 GetKind()
    {
        return ValueKind3.Secondary;
    }

    public override bool IsFlag()
    {
        return false;
    }

    public override CssValue GetDefault()
    {
        return Registry6.Defaults.enlo;
    }

    public override Registry2<CssValue> GetLookup()
    {
        return Values;
    }
}
