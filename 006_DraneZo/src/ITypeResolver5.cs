/// <summary>
/// Maps a type name string to a System.Type.
/// </summary>
internal interface ITypeResolver5
{
    System.Type ResolveType(string name);
}
