/// <summary>
/// Provided for internal purposes only.
/// </summary>
internal sealed class DefaultPolicy : CssValueReader
{
    private static readonly Registry2<CssValue3> defaults;

    /// <summary>
    /// The registry is built once per type and holds a single entry that maps to the same Initial
    /// value GetInitialValue returns.
    /// </summary>
    static DefaultPolicy()
    {
        defaults = new Registry2<CssValue3>();
        defaults.Add(StringDecoder2.GetString(1580671978), ValueCatalog.Palette.Initial);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580379436);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.EveryPage;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool GetIsInherited()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Initial;
    }

    /// <summary>
    /// Every instance shares this one static registry, so any change a caller makes to it is seen
    /// by all instances.
    /// </summary>
    public override Registry2<CssValue3> GetDefaults()
    {
        return defaults;
    }
}
