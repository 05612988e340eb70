/// <summary>
/// Exposes only the two shared read-write properties on the bound mask type.
/// </summary>
internal sealed class MaskSchema : TypeRegistrationBase
{
    private static readonly System.Type targetType;

    static MaskSchema()
    {
        targetType = typeof(rfe);
    }
    public override void RegisterProperties()
    {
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
