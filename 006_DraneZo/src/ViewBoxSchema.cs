/// <summary>
/// Exposes six read-write properties on the bound view-box type, the last two being the keys shared
/// by every schema here.
/// </summary>
internal sealed class ViewBoxSchema : TypeRegistrationBase
{
    private static readonly System.Type targetType;

    static ViewBoxSchema()
    {
        targetType = typeof(dvv);
    }
    public override void RegisterProperties()
    {
        eyvu(StringTable.xmn(-75401299), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-75343870), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-74955297), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-75354322), RegistrationKind.ReadWrite);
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
