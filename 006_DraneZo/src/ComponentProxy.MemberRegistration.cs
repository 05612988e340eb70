internal sealed partial class ComponentProxy : CodecDescriptorBase
{
    /// <summary>
    /// The static constructor fixes ComponentType to uud before ObjectType can report it.
    /// </summary>
    static ComponentProxy() => ComponentType = typeof(uud);

    public override void RegisterMembers()
    {
        // Registers five properties. The last two are the same names that CodecProxy and
        // DefaultProxy register.
        acje(StringTable.ypf(1422758980), MappingKind.Property);
        acje(StringTable.ypf(1422302421), MappingKind.Property);
        acje(StringTable.ypf(1422758999), MappingKind.Property);
        acje(StringTable.ypf(1422079549), MappingKind.Property);
        acje(StringTable.ypf(1422763933), MappingKind.Property);
    }

    public override System.Type ObjectType() => ComponentType;

    protected override System.Type ParentType() => MemberRegistry.aqxv;
}
