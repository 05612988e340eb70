/// <summary>
/// Registers two read-write script properties on the bound type; the same two name keys close the
/// property list of every schema here.
/// </summary>
internal sealed class AnimationTimingSchema : TypeRegistrationBase
{
    private static readonly System.Type targetType;

    static AnimationTimingSchema()
    {
        targetType = typeof(lxy);
    }
    public override void RegisterProperties()
    {
        // Both entries are read-write, so scripts may assign them as well as read them.
        eyvu(StringTable.xmn(-74710698), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-75355184), RegistrationKind.ReadWrite);
    }
    public override System.Type TargetType()
    {
        return targetType;
    }
    protected override System.Type ContainerNamespace()
    {
        return FunctionRegistry.ebgj;
    }
}
