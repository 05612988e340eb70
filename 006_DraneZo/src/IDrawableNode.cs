/// <summary>
/// Tree node giving its root, state, id, style, parent and children.
/// </summary>
internal interface IDrawableNode {
    IDrawableNode GetRoot();
    IPageList GetState();
    string GetId();
    IEncryptor GetStyle();
    IDataDictionary GetParent();
    IPropertyBag2 GetChildren();
}
