/// <summary>
/// Collects graphics states and other ranges, tests containment and overlap against a renderer, and
/// clones itself.
/// </summary>
internal interface ISelectionRange
{
    void AddItem(IGraphicsState item);
    void AddRange(ISelectionRange range);
    bool Contains(IPageRenderer6 renderer);
    bool Overlaps(IPageRenderer6 renderer);
    ISelectionRange Clone();
}
