/// <summary>
/// Keyword values with their lookup table.
/// </summary>
internal sealed class KnownValues : ColorKeywordBase
{
    private static Registry2<CssValue> keywords;

    static KnownValues()
    {
        KnownValues.keywords = new Registry2<CssValue>();
        KnownValues.keywords.guzc(StringTable5.Lookup(-844725559), Registry6.Defaults.emyt);
        KnownValues.keywords.guzc(StringTable5.Lookup(-844988805), Registry6.Defaults.eneq);
        KnownValues.keywords.guzc(StringTable5.Lookup(-844988916), Registry6.Defaults.ener);
        KnownValues.keywords.guzc(StringTable5.Lookup(-844987344), Registry6.Defaults.enjy);
    }

    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    public override string DescriptorName()
    {
        return StringTable5.Lookup(-844953375);
    }

    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    public override ValueKind3 ValueKind()
    {
        return ValueKind3.KnownKeyword;
    }

    [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
    public override bool IsDefaultValue()
    {
        return true;
    }

    public override CssValue InitialValue()
    {
        return Registry6.Defaults.emyt;
    }

    public override Registry2<CssValue> GetKeywords()
    {
        return KnownValues.keywords;
    }
}
