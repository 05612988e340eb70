/// <summary>
/// Declares choosing a Type from a given type and a value.
/// </summary>
internal interface ITypeResolver {
    System.Type ResolveType(System.Type type, object value);
}
