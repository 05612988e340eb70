/// <summary>
/// Holds a list of ITreeNode3 items, supports adding and removing items, and takes an
/// IElementVisitor handler.
/// </summary>
internal interface IListHolder
{
    global::System.Collections.Generic.List<ITreeNode3> GetList();

    void AddItem(ITreeNode3 item);

    void RemoveItem(ITreeNode3 item);

    void SetHandler(IElementVisitor handler);
}
