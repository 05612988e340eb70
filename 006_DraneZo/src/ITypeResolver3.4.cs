/// <summary>
/// Maps a Type and an object to a Type.
/// </summary>
internal interface ITypeResolver3
{
    System.Type ResolveType(System.Type p0, object p1);
}
