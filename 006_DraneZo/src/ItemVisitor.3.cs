/// <summary>
/// Callback that receives a name-value map and an integer index.
/// </summary>
internal delegate void ItemVisitor(INameValueMap map, int index);
