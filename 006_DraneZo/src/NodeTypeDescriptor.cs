internal sealed partial class NodeTypeDescriptor : TypeRegistrationBase
{
    public NodeTypeDescriptor()
    {
    }
    static NodeTypeDescriptor()
    {
        // Set once by the static constructor and returned unchanged by ElementType.
        nodeType = typeof(NodeTypeInfo);
    }
    /// <summary>
    /// Reset is overridden with an empty body, so calling it has no effect on this descriptor.
    /// </summary>
    public override void Reset()
    {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ElementType()
    {
        return nodeType;
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type BaseType()
    {
        return HostObjectBridge.objectType;
    }
}
