/// <summary>
/// Type descriptor for the Caption element.
/// </summary>
internal sealed class EmptyTypeDescriptor : ColorValueBase
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string Label()
    {
        return StringTable5.Lookup(-844954744);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 Category()
    {
        return ValueKind3.Caption;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsSupported()
    {
        // Unlike the other descriptors here, this type reports itself as unsupported.
        return false;
    }

    /// <summary>
    /// Gets the default value.
    /// </summary>
    /// <returns>The default value.</returns>
    public override CssValue GetDefaultValue()
    {
        // The default is emxn, not the emys used by the Span and Part descriptors.
        return Registry6.Defaults.emxn;
    }
}
