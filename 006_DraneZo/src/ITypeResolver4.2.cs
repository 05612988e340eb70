/// <summary>
/// Maps a type name string to a System.Type.
/// </summary>
internal interface ITypeResolver4
{
    System.Type ResolveType(string name);
}
