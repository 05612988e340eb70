/// <summary>
/// Describes ViewBoxValue for the type-descriptor layer with only two read-write members. They are
/// the same two entries that appear in the color, path, pattern, rect, shape and style-declaration
/// lists.
/// </summary>
internal sealed class ViewBoxTypeDescriptor : TypeDescriptorBase {
    private static readonly System.Type targetType;
    public ViewBoxTypeDescriptor() {
    }
    static ViewBoxTypeDescriptor() {
        targetType = typeof(ViewBoxValue);
    }
    public override void RegisterMembers() {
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
