/// <summary>
/// Supplies a fixed table of three entries, built once by the static constructor. It reports kind
/// code 356 and support as true, and GetMap returns that one shared registry instance to every
/// caller.
/// </summary>
internal sealed class EncodingTable : ColorKeywordBase
{
    static EncodingTable()
    {
        values = new Registry2<CssValue>();
        values.guzc(StringTable5.Lookup(-844740210), Registry6.Defaults.emyp);
        values.guzc(StringTable5.Lookup(-844987594), Registry6.Defaults.eobp);
        values.guzc(StringTable5.Lookup(-844987454), Registry6.Defaults.eobq);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetName()
    {
        return StringTable5.Lookup(-844955338);
    }


    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 GetKind()
    {
        return (ValueKind3) 356;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsSupported()
    {
        return true;
    }


    public override CssValue GetDefault()
    {
        // The default is the same value that the static constructor registers under the first key.
        return Registry6.Defaults.emyp;
    }


    public override Registry2<CssValue> GetMap()
    {
        return values;
    }


    private static Registry2<CssValue> values;
}
