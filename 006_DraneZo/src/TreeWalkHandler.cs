/// <summary>
/// Callback taking a dictionary node and its int depth.
/// </summary>
internal delegate void TreeWalkHandler(IObjectDictionary node, int depth);
