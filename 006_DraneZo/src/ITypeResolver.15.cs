/// <summary>
/// Resolves a System.Type from a name string.
/// </summary>
internal interface ITypeResolver {
	System.Type ResolveType(string name);
}
