/*
 * Immutable record pairing one canvas adapter item with its start and end offsets and its row and
 * column indices. All fields are readonly and set only by the constructor, and the getters return
 * them unchanged.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Web.UI.WebControls;

internal sealed class SegmentInfo<T0> where T0 : CanvasAdapterBase
{
    private readonly T0 item;
    private readonly int startOffset;
    private readonly int endOffset;
    private readonly int rowIndex;
    private readonly int columnIndex;
    /// <summary>
    /// Values are stored as given, with no range or ordering checks between the start and end
    /// offsets.
    /// </summary>
    internal SegmentInfo(T0 item, int startOffset, int endOffset, int rowIndex, int columnIndex)
    {
        this.item = item;
        this.startOffset = startOffset;
        this.endOffset = endOffset;
        this.rowIndex = rowIndex;
        this.columnIndex = columnIndex;
    }
    public T0 GetItem()
    {
        return this.item;
    }
    public int GetStartOffset()
    {
        return this.startOffset;
    }
    public int GetEndOffset()
    {
        return this.endOffset;
    }
    public int GetRowIndex()
    {
        return this.rowIndex;
    }
    public int GetColumnIndex()
    {
        return this.columnIndex;
    }
}
