/// <summary>
/// Describes ShapeElement for the type-descriptor layer. It has three read-write members, the last
/// two shared with several other descriptors, and SvgConstants.DefaultObjectType as the fallback
/// type.
/// </summary>
internal sealed class ShapeTypeDescriptor : TypeDescriptorBase {
    private static readonly System.Type targetType;
    public ShapeTypeDescriptor() {
    }
    static ShapeTypeDescriptor() {
        targetType = typeof(ShapeElement);
    }
    public override void RegisterMembers() {
        AddMember(StringTable.Get(1666206317), AccessFlags.ReadWrite);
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
