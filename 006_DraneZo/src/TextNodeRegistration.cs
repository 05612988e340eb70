/// <summary>
/// Registers TextNode for script access with only the two read-write property names shared by every
/// registration here. ManagedType is fixed in the static constructor, and FallbackType returns
/// FunctionRegistry.ebgj.
/// </summary>
internal sealed class TextNodeRegistration : TypeRegistrationBase {
    private static readonly System.Type managedType;
    static TextNodeRegistration() {
        managedType = typeof(TextNode);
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
