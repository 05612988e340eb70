/// <summary>
/// Reports an integer progress value together with an IAttributeMap3.
/// </summary>
internal delegate void ProgressCallback(IAttributeMap3 map, int progress);
