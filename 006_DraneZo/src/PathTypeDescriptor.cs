/// <summary>
/// Describes PathElement for the type-descriptor layer. It declares four read-write members and
/// falls back to SvgConstants.DefaultObjectType.
/// </summary>
internal sealed class PathTypeDescriptor : TypeDescriptorBase {
    private static readonly System.Type targetType;
    public PathTypeDescriptor() {
    }
    /// <summary>
    /// The static constructor runs once, before the class is first used, so GetTargetType always
    /// sees the assigned type.
    /// </summary>
    static PathTypeDescriptor() {
        targetType = typeof(PathElement);
    }
    public override void RegisterMembers() {
        AddMember(StringTable.Get(1666206456), AccessFlags.ReadWrite);
        AddMember(StringTable.Get(1667207276), AccessFlags.ReadWrite);
        AddMember(StringTable.Get(1666297055), AccessFlags.ReadWrite);
        AddMember(StringTable.Get(1667207258), AccessFlags.ReadWrite);
    }
    public override System.Type GetTargetType() {
        return targetType;
    }
    protected override System.Type GetDefaultType() {
        return SvgConstants.DefaultObjectType;
    }
}
