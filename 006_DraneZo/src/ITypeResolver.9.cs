/// <summary>
/// Maps a type name string to a System.Type.
/// </summary>
internal interface ITypeResolver
{
	System.Type Resolve(string typeName);
}
