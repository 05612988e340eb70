/// <summary>
/// Page element tree node with numeric header, footer, margins and padding, plus an IItemList2
/// rectangle. The footer has only a getter, while the header, each margin and the padding pair with
/// a setter.
/// </summary>
internal interface IPageElement : ITreeNode2, IDocumentNode3, IChildCollection
{
    INumericValue GetHeader();
    INumericValue GetFooter();
    void SetHeader(INumericValue value);
    IItemList2 GetRect();
    void SetRect(IItemList2 value);
    INumericValue GetLeftMargin();
    void SetLeftMargin(INumericValue value);
    INumericValue GetRightMargin();
    void SetRightMargin(INumericValue value);
    INumericValue GetTopMargin();
    void SetTopMargin(INumericValue value);
    INumericValue GetBottomMargin();
    void SetBottomMargin(INumericValue value);
    INumericValue GetPadding();
    void SetPadding(INumericValue value);
}
