/// <summary>
/// Declares resolving a System.Type from a given type and an object.
/// </summary>
internal interface ITypeResolver2
{
    System.Type ResolveType(System.Type p0, object p1);
}
