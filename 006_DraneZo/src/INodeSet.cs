/// <summary>
/// Set contract that accepts single paths or whole sets, and supports membership tests, removal of
/// IContentWriter3 items and cloning.
/// </summary>
internal interface INodeSet
{
    void Add(IGraphicsPath path);
    void Add(INodeSet set);
    bool Contains(IContentWriter3 item);
    bool Remove(IContentWriter3 item);
    INodeSet Clone();
}
