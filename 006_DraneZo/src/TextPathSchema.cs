/// <summary>
/// Exposes four read-write properties on the bound text-path type, ending with the shared pair of
/// keys.
/// </summary>
internal sealed class TextPathSchema : TypeRegistrationBase
{
    private static readonly System.Type targetType;

    static TextPathSchema()
    {
        targetType = typeof(ikp);
    }
    public override void RegisterProperties()
    {
        eyvu(StringTable.xmn(-75310432), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-75346235), RegistrationKind.ReadWrite);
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
