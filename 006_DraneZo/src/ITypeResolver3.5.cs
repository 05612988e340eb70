/// <summary>
/// Resolves a type name string to a System.Type.
/// </summary>
internal interface ITypeResolver3
{
    System.Type ResolveType(string name);
}
