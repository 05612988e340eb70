internal sealed partial class NodeSchemaDescriptor : ElementDescriptorBase
{
    /// <summary>
    /// Runs once before the type is first used, so TargetType already returns NodeSchema when any
    /// instance member runs.
    /// </summary>
    static NodeSchemaDescriptor()
    {
        targetType = typeof(NodeSchema);
    }

    public override void RegisterTypeNames()
    {
        // Both names are registered writable and enumerable; ElementSchemaDescriptor registers
        // these same two ids last in its list.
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
        return ElementSupport.dlbi;
    }
}
