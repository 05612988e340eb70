/// <summary>
/// Callback that receives a named-value map and an index.
/// </summary>
internal delegate void IndexChangedHandler(INamedValueMap map, int index);
