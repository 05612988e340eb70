/// <summary>
/// Exposes seven read-write script properties on the bound shape type, ending with the two keys
/// every schema here shares.
/// </summary>
internal sealed class ShapeElementSchema : TypeRegistrationBase
{
    private static readonly System.Type targetType;

    static ShapeElementSchema()
    {
        targetType = typeof(edc);
    }
    public override void RegisterProperties()
    {
        eyvu(StringTable.xmn(-75310491), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-74894030), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-74626393), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-75309676), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-74710698), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-75355184), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-75309637), RegistrationKind.ReadWrite);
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
