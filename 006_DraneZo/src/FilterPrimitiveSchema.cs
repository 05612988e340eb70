internal sealed class FilterPrimitiveSchema : TypeRegistrationBase
{
    private static readonly System.Type targetType;

    static FilterPrimitiveSchema()
    {
        targetType = typeof(ecf);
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
