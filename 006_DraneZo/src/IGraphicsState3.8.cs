/// <summary>
/// Extends IChildCollection with getters for related nodes, layout, scale and metrics, plus state
/// flags. Only the secondary node and the active and selected flags have setters.
/// </summary>
internal interface IGraphicsState3 : IChildCollection
{
    IDocumentSession3 GetPrimary();
    ITreeNode2 GetSecondary();
    void SetSecondary(ITreeNode2 node);
    IItemList2 GetTertiary();
    IPdfDictionary GetLayout();
    double GetScale();
    IItemIndex GetMetrics();
    IPageElement GetElement();
    ILabelBox GetContext();
    ITreeNode2 GetCurrent();
    bool IsActive();
    void SetActive(bool active);
    bool IsVisible();
    bool IsEnabled();
    bool IsSelected();
    void SetSelected(bool selected);
}
