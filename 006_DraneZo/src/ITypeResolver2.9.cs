/// <summary>
/// Maps a type to another type, given a context object.
/// </summary>
internal interface ITypeResolver2
{
  System.Type ResolveType(System.Type type, object context);
}
