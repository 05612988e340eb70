/// <summary>
/// Supplies a keyword value type whose static table maps three looked-up keywords to the Primary,
/// Secondary and Tertiary defaults of Registry6. The table is built once in the static constructor
/// and shared by every instance. The type always reports itself as enabled and of the Keyword kind,
/// and falls back to Primary.
/// </summary>
internal sealed class LaxRegistry : ColorKeywordBase
{
    private static readonly Registry2<CssValue> table;
    
    static LaxRegistry()
    {
        table = new Registry2<CssValue>();
        table.Add(StringTable5.Lookup(-844740210), Registry6.Defaults.Primary);
        table.Add(StringTable5.Lookup(-844725559), Registry6.Defaults.Secondary);
        table.Add(StringTable5.Lookup(-844747028), Registry6.Defaults.Tertiary);
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetDisplayName()
    {
        return StringTable5.Lookup(-844953776);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 GetNodeKind()
    {
        return ValueKind3.Keyword;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsEnabled()
    {
        return true;
    }

    public override CssValue GetDefault()
    {
        return Registry6.Defaults.Primary;
    }

    public override Registry2<CssValue> GetTable()
    {
        return table;
    }
}
