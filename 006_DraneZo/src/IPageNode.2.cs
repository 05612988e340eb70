/// <summary>
/// PDF page node accessors: font, pen, fill and background nodes; the title and parent segment;
/// border and corner; per-side, header and footer cells; span, merge, split and padding integers;
/// column, row and gutter collections; shading; source and target maps; and node state and
/// visibility. Only pen, shading and state have setters.
/// </summary>
internal interface IPageNode : IListNode, IPdfObject, IKeyedSource
{
    INamedNode GetFont();
    INamedNode GetPen();
    void SetPen(INamedNode pen);
    string GetTitle();
    IStringSegment GetParent3();
    INamedNode GetFill();
    PdfIntegerValue GetBorder();
    IMarginSpec GetMargin();
    IBoxSpacing GetLayout();
    PdfIntegerValue GetHeaderCell();
    PdfIntegerValue GetFooterCell();
    PdfIntegerValue GetLeftCell();
    PdfIntegerValue GetRightCell();
    PdfIntegerValue GetTopCell();
    PdfIntegerValue GetBottomCell();
    PdfIntegerValue GetCorner();
    PdfIntegerValue GetSpan();
    PdfIntegerValue GetMerged();
    PdfIntegerValue GetSplit();
    PdfIntegerValue GetPadding();
    IPropertyCollection GetColumns();
    IPropertyCollection GetRows();
    IPropertyCollection GetGutters();
    ShadingInfo GetShading();
    void SetShading(ShadingInfo shading);
    IAttributeMap3 GetSource();
    INamedNode GetBackground();
    IAttributeMap3 GetTarget();
    NodeState GetState();
    void SetState(NodeState state);
    bool IsVisible();
}
