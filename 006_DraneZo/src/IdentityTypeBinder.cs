/// <summary>
/// Binds every type to itself and ignores the context argument.
/// </summary>
internal sealed class IdentityTypeBinder : TypeBinderBase {
    public System.Type ResolveType(System.Type type, object context) {
        return type;
    }
}
