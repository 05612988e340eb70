/// <summary>
/// Describes an inherited, keyword-valued property whose names map to seven palette values. Those
/// values are held in one registry, built once by the static constructor and shared by all
/// instances. GetRegistry returns that registry, and the initial value Palette.Default is also
/// registered under the first name.
/// </summary>
internal sealed class StyleRegistry : NamedValueParser
{
    private static Registry2<CssValue3> registry;

    static StyleRegistry()
    {
        registry = new Registry2<CssValue3>();
        registry.Register(StringDecoder2.GetString(1580671978), ValueCatalog.Palette.Default);
        registry.Register(StringDecoder2.GetString(1580671892), ValueCatalog.Palette.Option1);
        registry.Register(StringDecoder2.GetString(1580410360), ValueCatalog.Palette.Option2);
        registry.Register(StringDecoder2.GetString(1580410247), ValueCatalog.Palette.Option3);
        registry.Register(StringDecoder2.GetString(1580410257), ValueCatalog.Palette.Option4);
        registry.Register(StringDecoder2.GetString(1580410303), ValueCatalog.Palette.Option5);
        registry.Register(StringDecoder2.GetString(1580409933), ValueCatalog.Palette.Option6);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580379644);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Keyword;
    }

    public override bool IsInherited()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Default;
    }

    public override Registry2<CssValue3> GetRegistry()
    {
        return registry;
    }
}
