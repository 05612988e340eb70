/// <summary>
/// Maps a type to another type, given a context object.
/// </summary>
internal interface ITypeMapper { System.Type MapType(System.Type type, object context); }
