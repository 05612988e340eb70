/// <summary>
/// Declares eight CreateElement overloads, each returning an OperationResult. Each takes a
/// RemoteStreamReader, one of four source types (adl, idb, nzz or pmy), and either a string name or
/// a ResourceLocator, so every source type pairs with both ways of naming the element.
/// </summary>
internal interface IElementFactory
{
    OperationResult CreateElement(RemoteStreamReader reader, adl source, string name);
    OperationResult CreateElement(RemoteStreamReader reader, adl source, ResourceLocator locator);
    OperationResult CreateElement(RemoteStreamReader reader, idb source, string name);
    OperationResult CreateElement(RemoteStreamReader reader, idb source, ResourceLocator locator);
    OperationResult CreateElement(RemoteStreamReader reader, nzz source, string name);
    OperationResult CreateElement(RemoteStreamReader reader, nzz source, ResourceLocator locator);
    OperationResult CreateElement(RemoteStreamReader reader, pmy source, string name);
    OperationResult CreateElement(RemoteStreamReader reader, pmy source, ResourceLocator locator);
}
