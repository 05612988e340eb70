/// <summary>
/// Registers ElementHandle2 for script access with three read-write property names from
/// StringTable, the last two shared with the other registration classes. ManagedType is set once in
/// the static constructor, and FallbackType returns FunctionRegistry.ebgj.
/// </summary>
internal sealed class HandleRegistration : TypeRegistrationBase {
    private static readonly System.Type managedType;
    static HandleRegistration() {
        managedType = typeof(ElementHandle2);
    }
    public override void RegisterProperties() {
        eyvu(StringTable.xmn(-74537502), RegistrationKind.ReadWrite);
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
