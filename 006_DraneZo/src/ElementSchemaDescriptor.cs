internal sealed partial class ElementSchemaDescriptor : ElementDescriptorBase
{
    /// <summary>
    /// The static constructor sets the target type to ElementSchema before the first instance is
    /// used; TargetType then only returns it.
    /// </summary>
    static ElementSchemaDescriptor()
    {
        targetType = typeof(ElementSchema);
    }

    /// <summary>
    /// Registers twelve names in order, every one writable and enumerable. The final two ids are
    /// the same pair that NodeSchemaDescriptor registers, so both descriptors register those names.
    /// </summary>
    public override void RegisterNames()
    {
        elrs(ResourceStrings.yfi(990430292), AttributeFlags.Writable | AttributeFlags.Enumerable);
        elrs(ResourceStrings.yfi(990108420), AttributeFlags.Writable | AttributeFlags.Enumerable);
        elrs(ResourceStrings.yfi(990392111), AttributeFlags.Writable | AttributeFlags.Enumerable);
        elrs(ResourceStrings.yfi(990108534), AttributeFlags.Writable | AttributeFlags.Enumerable);
        elrs(ResourceStrings.yfi(990108513), AttributeFlags.Writable | AttributeFlags.Enumerable);
        elrs(ResourceStrings.yfi(990108509), AttributeFlags.Writable | AttributeFlags.Enumerable);
        elrs(ResourceStrings.yfi(990108490), AttributeFlags.Writable | AttributeFlags.Enumerable);
        elrs(ResourceStrings.yfi(990108583), AttributeFlags.Writable | AttributeFlags.Enumerable);
        elrs(ResourceStrings.yfi(990108572), AttributeFlags.Writable | AttributeFlags.Enumerable);
        elrs(ResourceStrings.yfi(990108554), AttributeFlags.Writable | AttributeFlags.Enumerable);
        elrs(ResourceStrings.yfi(990771192), AttributeFlags.Writable | AttributeFlags.Enumerable);
        elrs(ResourceStrings.yfi(990109054), AttributeFlags.Writable | AttributeFlags.Enumerable);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type TargetType()
    {
        return targetType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type FallbackType()
    {
        // Returns ElementSupport.dlbi, the same fallback type NodeSchemaDescriptor returns.
        return ElementSupport.dlbi;
    }
}
