internal sealed partial class SimpleValueProxy : CodecDescriptorBase
{
    /// <summary>
    /// Registers one property of its own plus the two names that CodecProxy and DefaultProxy also
    /// register.
    /// </summary>
    public override void RegisterMembers()
    {
        acje(StringTable.ypf(1422267456), MappingKind.Property);
        acje(StringTable.ypf(1422079549), MappingKind.Property);
        acje(StringTable.ypf(1422763933), MappingKind.Property);
    }

    /// <summary>
    /// The static constructor fixes SettingsType to wyx.
    /// </summary>
    static SimpleValueProxy() => SettingsType = typeof(wyx);

    public override System.Type ObjectType() => SettingsType;

    protected override System.Type ParentType() => MemberRegistry.aqxv;
}
