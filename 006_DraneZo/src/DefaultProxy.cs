internal sealed partial class DefaultProxy : CodecDescriptorBase
{
    /// <summary>
    /// The static constructor fixes ProfileType to tnj before ObjectType reports it.
    /// </summary>
    static DefaultProxy() => ProfileType = typeof(tnj);

    public override void RegisterMembers()
    {
        // Registers the same two property names as CodecProxy.
        acje(StringTable.ypf(1422079549), MappingKind.Property);
        acje(StringTable.ypf(1422763933), MappingKind.Property);
    }

    public override System.Type ObjectType() => ProfileType;

    protected override System.Type ParentType() => MemberRegistry.aqxv;
}
