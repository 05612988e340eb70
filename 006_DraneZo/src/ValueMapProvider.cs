/// <summary>
/// Describes the "background" shorthand entry. The key name, the Background value kind and the
/// initial value come from fixed members. A static registry, filled once in the static constructor
/// and shared by all instances, maps both "background" and "background-color" to their catalog
/// defaults. IsShorthand reports true.
/// </summary>
internal sealed class ValueMapProvider : NamedValueParser
{
    private static Registry2<CssValue3> valueMap;

    static ValueMapProvider()
    {
        valueMap = new Registry2<CssValue3>();
        valueMap.Add("background", ValueCatalog.Palette.BackgroundDefault);
        valueMap.Add("background-color", ValueCatalog.Palette.BackgroundColorDefault);
    }

    /// <inheritdoc/>
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return "background";
    }

    /// <inheritdoc/>
    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Background;
    }

    /// <inheritdoc/>
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsShorthand()
    {
        return true;
    }

    /// <inheritdoc/>
    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.BackgroundDefault;
    }

    /// <inheritdoc/>
    public override Registry2<CssValue3> GetValueMap()
    {
        return valueMap;
    }
}
