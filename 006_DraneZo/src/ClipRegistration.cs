/// <summary>
/// Registers ClipHandle for script access with four read-write property names from StringTable, the
/// last two also declared by every other registration and bridge class here. ManagedType is fixed
/// once in the static constructor, and FallbackType returns FunctionRegistry.ebgj.
/// </summary>
internal sealed class ClipRegistration : TypeRegistrationBase {
    private static readonly System.Type managedType;
    static ClipRegistration() {
        managedType = typeof(ClipHandle);
    }
    public override void RegisterProperties() {
        eyvu(StringTable.xmn(-74943810), RegistrationKind.ReadWrite);
        eyvu(StringTable.xmn(-75355198), RegistrationKind.ReadWrite);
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
