internal sealed partial class CodecProxy : CodecDescriptorBase
{
    /// <summary>
    /// The static constructor fixes CodecType to bbd before ObjectType can report it.
    /// </summary>
    static CodecProxy() => CodecType = typeof(bbd);

    public override void RegisterMembers()
    {
        // Registers only the two property names that ComponentProxy and DefaultProxy also
        // register.
        acje(StringTable.ypf(1422079549), MappingKind.Property);
        acje(StringTable.ypf(1422763933), MappingKind.Property);
    }

    public override System.Type ObjectType() => CodecType;

    protected override System.Type ParentType() => MemberRegistry.aqxv;
}
