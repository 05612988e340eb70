/// <summary>
/// Manages a table of rows, columns and cells. Rows are added, sized, merged and removed as content
/// streams; columns are added as segment lists and read or removed by index. Cells are reached by
/// row and column or from a row. The bordered, shaded and bold flags each have a getter and a
/// setter, while Sort, Resize and UpdateLayout take no arguments.
/// </summary>
interface ITableLayout
{

    IResourceCatalog2 GetColumns();

    UpdateList GetRows();

    void AddRow(IContentStream2 row);

    IContentStream2 GetRow(IContentStream2 row);

    void SetRowHeight(IContentStream2 row, int height);

    void RemoveRow(IContentStream2 row);

    void AddColumn(ISegmentList column);

    void Clear();

    IContentStream2 GetCell(int row, int column);

    /// <summary>
    /// The create flag is what sets this overload apart from the two-argument GetCell.
    /// </summary>
    IContentStream2 GetCell(int row, int column, bool create);

    ISegmentList GetColumn(int index);

    void UpdateLayout();

    void RemoveColumn(int index);

    bool ContainsRow(IContentStream2 row);

    int GetRowCount();

    int GetColumnCount();

    void Resize();

    DraneZo.Document GetDocument();

    int GetColumnWidth(int index);

    /// <summary>
    /// FieldReference cells are found by row and column or from a row, and GetRowOf maps a cell
    /// back to its row.
    /// </summary>
    FieldReference GetCellAt(int row, int column);

    FieldReference GetCellAt(IContentStream2 row);

    IContentStream2 GetRowOf(FieldReference cell);

    void SetSpan(int row, int column, int span);

    void RemoveCell(FieldReference cell);

    bool IsMerged(IContentStream2 row);

    void SetMerged(IContentStream2 row, bool merged);

    FieldReference[] GetCells();

    bool IsBordered();

    void SetBordered(bool bordered);

    bool IsShaded();

    void SetShaded(bool shaded);

    bool IsBold();

    void SetBold(bool bold);

    UpdateList GetHeader();

    void SetHeader(FieldReference header);

    void Sort();

    IDocumentObject GetTextAt(int row, int column);

    void SetTextAt(int row, int column, IDocumentObject text);
}
