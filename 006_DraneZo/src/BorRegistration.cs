/// <summary>
/// Registers ElementFactory for script access with three read-write property names from
/// StringTable, the last two shared with the other registration classes. ManagedType is fixed once
/// in the static constructor, and FallbackType returns FunctionRegistry.ebgj.
/// </summary>
internal sealed class BorRegistration : TypeRegistrationBase {
    private static readonly System.Type managedType;
    static BorRegistration() {
        managedType = typeof(ElementFactory);
    }
    public override void RegisterProperties() {
        eyvu(StringTable.xmn(-74876735), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-74710698), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-75355184), RegistrationKind.ReadWrite);
    }
    public override System.Type ManagedType {
        get {
            return managedType;
        }
    }
    protected override System.Type FallbackType {
        get {
            return FunctionRegistry.ebgj;
        }
    }
}
