/// <summary>
/// A builder contract exposing getters for many document parts: date info, resources, four edge
/// curve sets plus a margin, and header, body, footer, row, column, list, cell and title nodes. It
/// also covers font, image, size and scope values, child addition and insertion at an index,
/// relative movement, and a Begin/End pair.
/// </summary>
internal interface IDocumentBuilder
{
    IDateHolder GetDateInfo();
    IResourceDictionary GetResources();
    ICurveSet GetTop();
    ICurveSet GetBottom();
    ICurveSet GetLeft();
    ICurveSet GetRight();
    ICurveSet GetMargin();
    IDictionaryNode GetHeaderNode();
    IPdfObject GetBodyNode();
    INumericValue GetWidthInfo();
    IDictionaryNode GetFooterNode();
    ICompositeList GetTitleInfo();
    IObjectList GetScope();
    INumericValue GetSizeInfo();
    ne GetPageSize();
    /// <summary>
    /// Only page size, cursor and font info have setters; every other part is read-only through
    /// this interface.
    /// </summary>
    void SetPageSize(ne size);
    IObjectList GetCursor();
    void SetCursor(IObjectList cursor);
    IDictionaryNode GetRowNode();
    ICompositeList GetRowInfo();
    IDictionaryNode GetColumnNode();
    INumericValue GetColumnInfo();
    IBookmarkItem GetBookmark();
    INumericValue GetHeightInfo();
    IDictionaryNode GetListNode();
    INamedValue GetFontInfo();
    void SetFontInfo(INamedValue fontInfo);
    INamedValue GetFontName();
    IDictionaryNode GetCellNode();
    INumericValue GetImageInfo();
    IObjectList GetItems();
    void AddChild(IListNode child);
    void InsertChild(int index, IListNode child);
    void Move(double x, double y);
    void Move(pzm offset);
    void Begin();
    void End();
}
