/*
 * Declares layout contracts, starting with a visual node that lives in a parent-child tree, can be
 * cloned, detached and given state, and measures and arranges content into lists of page states.
 * Alongside it are a document builder that hands out header, footer, geometry, table and other
 * builders, and a table view that returns cell text by index or by wrapper object. A name-based
 * painter lookup completes the set.
 */
using System.Collections.Generic;

internal interface IVisualNode : ILayoutNode
{
    void Link(IVisualNode node);
    IVisualNode Clone();
    void Detach();
    LayoutContext GetContext();
    bool IsRoot();
    void SetVisible(bool visible);
    /// <summary>
    /// Unlike SetState, ExchangeState returns a NodeState, so a caller can set a state and receive
    /// one back in a single call.
    /// </summary>
    NodeState ExchangeState(NodeState state);
    void SetState(NodeState state);
    int GetIndex();
    int GetDepth();
    bool IsLeaf();
    bool IsExpanded();
    void Layout(IIterator<LayoutBox> boxes, RequestArgs args);
    bool HasChildAt(int index);
    List<IVisualNode> GetChildren();
    bool HasChildren();
    void AddChild(IVisualNode child);
    void SetChildren(List<IVisualNode> children);
    List<IPageState> Measure(RequestArgs args, int pageIndex);
    List<IPageState> Arrange(List<IPageState> pages, int pageIndex);
    int GetRowCount();
    int GetColumnCount();
    bool IsCollapsed();
    bool IsVisible();
    bool IsHidden();
    ComputedStyle GetStyle();
    LayoutBox Merge(LayoutBox box);
    void Invalidate();
    bool IsFocused();
    bool CanFocus();
    bool IsSelected();
    /// <summary>
    /// Takes Measure's arguments plus an ancestor stack, a LayoutBox and the parent node, all of
    /// which the caller supplies.
    /// </summary>
    List<IPageState> MeasureDeep(RequestArgs args, int pageIndex, Stack<IVisualNode> ancestors, LayoutBox box, IVisualNode parent);
}

internal interface IDocumentBuilder
{
    ILayerItem GetHeader();
    IContentStream GetFooter();
    IGeometryBuilder GetGeometry();
    IPathBuilder3 GetTable();
    IMatrixBuilder GetMatrix();
    IDrawingBuilder GetRun();
    IImageBuilder GetToken();
    IQueryBuilder GetStyle();
    ILayerItem CreateHeader(bool isFirst);
    ILayerItem CreateItems(List<IOperatorList> operators);
}

internal interface ITableView : IPrintSettings
{
    ObjectWrapper GetColumn(int index);
    ObjectWrapper GetRow(int index);
    IConfigSource GetSource();
    string GetCellText(int row, int column);
    string GetCellText(ObjectWrapper row, ObjectWrapper column);
}

internal interface ITableLookup
{
    IPainter2 Find(string name);
}
