/// <summary>
/// PDF Tag handler for Span tag.
/// </summary>
/// <remarks>PDF Tag handler for Span tag.</remarks>
internal sealed class ElementTypeDescriptor : BaseDescriptor
{
    private static Registry2<CssValue> registry;

    /// <summary>
    /// The registry is static, built once and shared by every instance.
    /// </summary>
    static ElementTypeDescriptor()
    {
        registry = new Registry2<CssValue>();
        // Its single child entry maps to emys, the same value GetDefaultValue returns.
        registry.guzc(StringTable5.Lookup(-844747028), Registry6.Defaults.emys);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string Label()
    {
        return StringTable5.Lookup(-844954977);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 Category()
    {
        return ValueKind3.Span;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsSupported()
    {
        return true;
    }

    /// <summary>
    /// Gets the node role.
    /// </summary>
    /// <returns>The node role.</returns>
    /// <remarks>Returns mapped standard structure type.</remarks>
    public override CssValue GetDefaultValue()
    {
        return Registry6.Defaults.emys;
    }

    /// <summary>
    /// Gets a dictionary with child tags according to PDF 32000-1:2008.
    /// </summary>
    public override Registry2<CssValue> GetRegistry()
    {
        // Returns the shared instance, so entries added through it affect every descriptor of this
        // type.
        return registry;
    }
}
