/// <summary>
/// Exposes three read-write properties on the bound gradient type, the last two being the keys
/// shared by every schema here.
/// </summary>
internal sealed class GradientSchema : TypeRegistrationBase
{
    private static readonly System.Type targetType;

    static GradientSchema()
    {
        targetType = typeof(fbg);
    }
    public override void RegisterProperties()
    {
        eyvu(StringTable.xmn(-74876735), RegistrationKind.ReadWrite);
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
