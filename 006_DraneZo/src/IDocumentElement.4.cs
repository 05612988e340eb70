/// <summary>
/// Extends IDocumentNode3 with getters for the context, items, attributes, catalog, node, quantity,
/// last node and a double amount. The content node, visibility and modified flag each have a getter
/// and a setter, while IsEmpty and IsReadOnly are read-only.
/// </summary>
internal interface IDocumentElement : IDocumentNode3
{
    IDocumentContext3 GetContext();
    IContentNode GetContentNode();
    void SetContentNode(IContentNode p0);
    IItemList GetItems();
    IAttributeMap4 GetAttributes();
    double GetAmount();
    IIndexedCollection2 GetCatalog();
    IDocumentNode4 GetNode();
    IQuantity GetQuantity();
    IContentNode GetLastNode();
    bool IsVisible();
    void SetVisible(bool p0);
    bool IsEmpty();
    bool IsReadOnly();
    bool IsModified();
    void SetModified(bool p0);
}
