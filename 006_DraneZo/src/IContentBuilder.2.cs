/// <summary>
/// Grid of IFontInfo2 items and INode2 nodes addressed by row and column, with row-level access
/// through IIndexedCollection2 and per-row cell counts. Items can also be reached through
/// ContentRef values, which GetReference and Get convert between. One Get overload takes an extra
/// bool named create. Selection works on ContentRef arrays, and modified, read-only and visible
/// flags sit beside the content. GetStateInfo and GetInitialState return separate StateInfo values,
/// and Close ends use of the builder.
/// </summary>
internal interface IContentBuilder
{
    IStyleRegistry GetPageInfo();

    StateInfo GetStateInfo();

    void Add(IFontInfo2 item);

    IFontInfo2 Register(IFontInfo2 item);

    void Insert(IFontInfo2 item, int index);

    void Remove(IFontInfo2 item);

    void Add(IIndexedCollection2 row);

    void Reset();

    IFontInfo2 Get(int row, int column);

    IFontInfo2 Get(int row, int column, bool create);

    IIndexedCollection2 GetRow(int index);

    void Clear();

    void RemoveRow(int index);

    bool Contains(IFontInfo2 item);

    int GetRowCount();

    int GetColumnCount();

    void Close();

    DraneZo.Document GetDocument();

    int GetCellCount(int row);

    ContentRef GetReference(int row, int column);

    ContentRef GetReference(IFontInfo2 item);

    IFontInfo2 Get(ContentRef reference);

    void Insert(int row, int column, int count);

    void Remove(ContentRef reference);

    bool IsSelected(IFontInfo2 item);

    void SetSelected(IFontInfo2 item, bool selected);

    ContentRef[] GetSelection();

    bool GetIsModified();

    void SetIsModified(bool value);

    bool GetIsReadOnly();

    void SetIsReadOnly(bool value);

    bool GetIsVisible();

    void SetIsVisible(bool value);

    StateInfo GetInitialState();

    void Select(ContentRef reference);

    void ClearSelection();

    INode2 GetNode(int row, int column);

    void SetNode(int row, int column, INode2 node);
}
