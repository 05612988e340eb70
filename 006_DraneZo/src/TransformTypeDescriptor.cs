/// <summary>
/// Describes TransformValue for the type-descriptor layer. It has three read-write members whose
/// names no other descriptor here uses, and SvgConstants.DefaultObjectType as the fallback type.
/// </summary>
internal sealed class TransformTypeDescriptor : TypeDescriptorBase {
    private static readonly System.Type targetType;
    public TransformTypeDescriptor() {
    }
    static TransformTypeDescriptor() {
        targetType = typeof(TransformValue);
    }
    public override void RegisterMembers() {
        AddMember(StringTable.Get(1667208943), AccessFlags.ReadWrite);
        AddMember(StringTable.Get(1667208958), AccessFlags.ReadWrite);
        AddMember(StringTable.Get(1667208847), AccessFlags.ReadWrite);
    }
    public override System.Type GetTargetType() {
        return targetType;
    }
    protected override System.Type GetDefaultType() {
        return SvgConstants.DefaultObjectType;
    }
}
