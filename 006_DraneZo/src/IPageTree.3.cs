/// <summary>
/// Page tree with a root node, a parent renderer, a name, child lookup and removal by attribute
/// source, a count, and items by index.
/// </summary>
internal interface IPageTree
{
    TreeRoot GetRootNode();

    void SetParent(IRenderer parent);

    string GetName();

    TreeChild GetChild(IAttributeSource source);

    void RemoveChild(IAttributeSource source);

    int GetCount();

    TreeItem GetItem(int index);
}
