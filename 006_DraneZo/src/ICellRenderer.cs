/// <summary>
/// Cell renderer that takes a style, content and a border, and can be cleared.
/// </summary>
internal interface ICellRenderer : IRendererBase
{
    void SetStyle(CellStyle style);
    void SetContent(CellContent content);
    void SetBorder(CellBorder border);
    void Clear();
}
