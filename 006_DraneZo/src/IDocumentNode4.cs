/// <summary>
/// Container node that combines font metrics and content-stream roles, and exposes its items, its
/// named content objects and a style node collection.
/// </summary>
internal interface IDocumentNode4 : IContainerNode, FontMetrics2, IContentStream2, IDocumentObject, INodeBase {
    IItemList3 GetItems();
    INamedObjectCollection GetContent();
    INodeCollection GetStyle3();
}
