/// <summary>
/// Accessors for page document, style, list keys, resources, options and integer nesting depth.
/// </summary>
internal interface IPageContext2 {
    PageDocument GetDocument();
    PageStyle GetStyle();
    System.Collections.Generic.List<ListKey> GetItems();
    PageResources GetResources();
    PageOptions GetOptions();
    int GetDepth();
}
