/// <summary>
/// Describes ColorValue for the type-descriptor layer. The static constructor fixes the target type
/// once, RegisterMembers declares six read-write members, and SvgConstants.DefaultObjectType is the
/// fallback type.
/// </summary>
internal sealed class ColorTypeDescriptor : TypeDescriptorBase {
    private static readonly System.Type targetType;
    public ColorTypeDescriptor() {
    }
    static ColorTypeDescriptor() {
        targetType = typeof(ColorValue);
    }
    public override void RegisterMembers() {
        AddMember(StringTable.Get(1666283558), AccessFlags.ReadWrite);
        AddMember(StringTable.Get(1667207334), AccessFlags.ReadWrite);
        AddMember(StringTable.Get(1667105922), AccessFlags.ReadWrite);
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
    /// <summary>
    /// Adds no handling of its own: every method call goes to the base dispatch unchanged.
    /// </summary>
    protected override CallResult InvokeMethod(string name, CallResult target, CallResult[] args) {
        return base.InvokeMethod(name, target, args);
    }
}
