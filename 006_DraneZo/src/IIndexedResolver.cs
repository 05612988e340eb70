/// <summary>
/// Resolves an index within an oak source to a parser object.
/// </summary>
internal interface IIndexedResolver {
  ITryParser ResolveIndex(oak source, int index);
}
