/// <summary>
/// Describes a box-style property that is not hidden, whose default is the shared Initial value.
/// Its static registry maps one looked-up keyword to that same Initial value and is shared by every
/// instance.
/// </summary>
internal sealed class DefaultBoxStyle : BaseDescriptor
{
    private static Registry2<CssValue> registry;

    static DefaultBoxStyle()
    {
        registry = new Registry2<CssValue>();
        registry.Add(StringTable5.Lookup(-844747028), Registry6.Defaults.Initial);
    }

    public override string GetKeyword()
    {
        return StringTable5.Lookup(-844675715);
    }

    public override ValueKind3 GetKind()
    {
        return ValueKind3.BoxStyle;
    }

    public override bool IsHidden()
    {
        return false;
    }

    public override CssValue GetDefaultValue()
    {
        return Registry6.Defaults.Initial;
    }

    public override Registry2<CssValue> GetRegistry()
    {
        return registry;
    }
}
