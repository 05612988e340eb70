/// <summary>
/// Delegate called with a named node collection and an integer index, returning nothing.
/// </summary>
internal delegate void IndexCallback(INamedNodeCollection nodes, int index);
