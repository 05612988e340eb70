/// <summary>
/// Registers FilterHandle for script access with just the two read-write property names shared by
/// the other registration classes. ManagedType is fixed in the static constructor, and FallbackType
/// returns FunctionRegistry.ebgj.
/// </summary>
internal sealed class FilterRegistration : TypeRegistrationBase {
    private static readonly System.Type managedType;
    static FilterRegistration() {
        managedType = typeof(FilterHandle);
    }
    public override void RegisterProperties() {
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
