/// <summary>
/// Exposes four read-write properties on the bound font type, ending with the two keys shared by
/// all schemas here.
/// </summary>
internal sealed class FontFaceSchema : TypeRegistrationBase
{
    private static readonly System.Type targetType;

    static FontFaceSchema()
    {
        targetType = typeof(lhk);
    }
    public override void RegisterProperties()
    {
        eyvu(StringTable.xmn(-75357092), RegistrationKind.ReadWrite);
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
