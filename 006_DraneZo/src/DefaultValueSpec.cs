/// <summary>
/// Describes a value codec whose default is one shared registry value, which is also the only entry
/// in a keyword registry built once in the static constructor; Values hands every caller that same
/// registry instance.
/// </summary>
internal sealed class DefaultValueSpec : CodecBase
{
    private static Registry2<CssValue> valueRegistry;

    static DefaultValueSpec()
    {
        valueRegistry = new Registry2<CssValue>();
        valueRegistry.guzc(StringTable5.Lookup(-844725559), Registry6.Defaults.emyt);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string Name()
    {
        return StringTable5.Lookup(-844955575);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 Kind()
    {
        return (ValueKind3)257;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsRequired()
    {
        return false;
    }

    public override CssValue DefaultValue()
    {
        return Registry6.Defaults.emyt;
    }

    public override Registry2<CssValue> Values()
    {
        return valueRegistry;
    }
}
