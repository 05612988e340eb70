/// <summary>
/// Applies decoration to a page from a NodeItem, removes it, or resets the decorator.
/// </summary>
internal interface IPageDecorator
{
    void Decorate(DraneZo.Page page, NodeItem item);
    void Undecorate(DraneZo.Page page);
    void Reset();
}
