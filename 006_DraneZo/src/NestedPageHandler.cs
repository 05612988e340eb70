/// <summary>
/// Callback that receives a page collection and the index of a nested page.
/// </summary>
internal delegate void NestedPageHandler(INamedObjectCollection page, int nestedPageIndex);
