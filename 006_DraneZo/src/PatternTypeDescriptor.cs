/// <summary>
/// Describes PatternValue for the type-descriptor layer. It declares seven read-write members,
/// fixes the target type once in the static constructor, and uses DefaultObjectType as the fallback
/// type.
/// </summary>
internal sealed class PatternTypeDescriptor : TypeDescriptorBase {
    private static readonly System.Type targetType;
    public PatternTypeDescriptor() {
    }
    static PatternTypeDescriptor() {
        targetType = typeof(PatternValue);
    }
    public override void RegisterMembers() {
        AddMember(StringTable.Get(1667203842), AccessFlags.ReadWrite);
        AddMember(StringTable.Get(1666285248), AccessFlags.ReadWrite);
        AddMember(StringTable.Get(1666308783), AccessFlags.ReadWrite);
        AddMember(StringTable.Get(1666285132), AccessFlags.ReadWrite);
        AddMember(StringTable.Get(1667203856), AccessFlags.ReadWrite);
        // These last two entries also appear in the color, path, rect, shape, view-box and
        // style-declaration lists.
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
