/// <summary>
/// Defines an enabled, enumerated keyword property whose seven named values are fixed once in a
/// static table. Its default is Keyword1, the value bound to the first entry.
/// </summary>
internal sealed class ErrorCodeMap2 : ColorKeywordBase
{
    /// <summary>
    /// Shared by every instance and filled only by the static constructor, so GetMap hands out the
    /// same registry on each call.
    /// </summary>
    private static Registry2<CssValue> values;
    static ErrorCodeMap2()
    {
        values = new Registry2<CssValue>();
        values.Add(StringTable5.Lookup(-844740210), Registry6.Defaults.Keyword1);
        values.Add(StringTable5.Lookup(-844736838), Registry6.Defaults.Keyword2);
        values.Add(StringTable5.Lookup(-844727839), Registry6.Defaults.Keyword3);
        values.Add(StringTable5.Lookup(-844726658), Registry6.Defaults.Keyword4);
        values.Add(StringTable5.Lookup(-844987091), Registry6.Defaults.Keyword5);
        values.Add(StringTable5.Lookup(-844986939), Registry6.Defaults.Keyword6);
        values.Add(StringTable5.Lookup(-844986914), Registry6.Defaults.Keyword7);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetLabel()
    {
        return StringTable5.Lookup(-844952357);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 GetKind()
    {
        return ValueKind3.Enumerated;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsEnabled()
    {
        return true;
    }
    public override CssValue GetDefault()
    {
        // Keeps the default aligned with the first name added to the table.
        return Registry6.Defaults.Keyword1;
    }
    public override Registry2<CssValue> GetMap()
    {
        return values;
    }
}
