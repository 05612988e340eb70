internal sealed partial class LayerProxy : CodecDescriptorBase
{
    /// <summary>
    /// The static constructor fixes LayerType to lzm before ObjectType reports it.
    /// </summary>
    static LayerProxy() => LayerType = typeof(lzm);

    public override void RegisterMembers()
    {
        // Registers two properties of its own plus the two names that CodecProxy and DefaultProxy
        // also register.
        acje(StringTable.ypf(1422300527), MappingKind.Property);
        acje(StringTable.ypf(1422764015), MappingKind.Property);
        acje(StringTable.ypf(1422079549), MappingKind.Property);
        acje(StringTable.ypf(1422763933), MappingKind.Property);
    }

    public override System.Type ObjectType() => LayerType;

    protected override System.Type ParentType() => MemberRegistry.aqxv;
}
