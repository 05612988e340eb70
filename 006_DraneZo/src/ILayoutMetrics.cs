/// <summary>
/// Reports layout sizes as long values, with settable minimum and maximum widths and alignment,
/// plus a border style reader, horizontal alignment, vertical spacing, a part at a given row and
/// column, and Reset.
/// </summary>
interface ILayoutMetrics : IDocumentObject, INodeBase
{

    long GetMinWidth();

    void SetMinWidth(long minWidth);

    long GetMaxWidth();

    void SetMaxWidth(long maxWidth);

    long GetWidth();

    ITextStreamReader GetBorderStyle();

    bool IsCollapsible();

    INamedObjectCollection GetHorizontalAlignment();

    long GetVerticalSpacing();

    IContentStream2 GetPartAt(int row, int column);

    INamedObjectCollection GetAlignment();

    void SetAlignment(INamedObjectCollection alignment);

    void Reset();
}
