/// <summary>
/// Resolves an element's reference or style through the ref argument and returns whether it
/// succeeded.
/// </summary>
internal interface IRefResolver {
  bool ResolveReference(DomElement element, ref abck reference);
  bool ResolveStyle(DomElement element, ref IConfigBase style);
}
