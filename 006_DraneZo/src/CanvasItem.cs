/*
 * Holds a drawable item's position, size, raw byte payload and several flags, read and written
 * through getter and setter methods. Items are ordered by an integer sort key. Attach hands the
 * item to a visitor, and Dispose drops the payload reference.
 */
using System;
using System.Drawing;

internal sealed class CanvasItem : IAttachable, System.IDisposable, System.IComparable<CanvasItem>
{
    private System.Drawing.PointF location;
    private System.Drawing.SizeF size;
    private byte[] data;
    private bool hidden;
    private bool selected;
    private bool marked;
    private bool pinned;
    /// <summary>
    /// SortKey alone drives CompareTo; Sorted is not read anywhere in this class.
    /// </summary>
    internal bool Sorted;
    internal int SortKey;

    public System.Drawing.PointF Location() { CanvasItem self = this; System.Drawing.PointF result = self.location; return result; }
    public void SetLocation(System.Drawing.PointF value) { location = value; }
    public System.Drawing.SizeF Size() { CanvasItem self = this; System.Drawing.SizeF result = self.size; return result; }
    public void SetSize(System.Drawing.SizeF value) { size = value; }
    public byte[] Data() { CanvasItem self = this; byte[] result = self.data; return result; }
    public void SetData(byte[] value) { data = value; }
    public void SetHidden(bool value) { hidden = value; }
    public void SetSelected(bool value) { selected = value; }
    public bool IsMarked() { CanvasItem self = this; bool result = self.marked; return result; }
    public void SetMarked(bool value) { marked = value; }
    internal bool IsPinned() { CanvasItem self = this; bool result = self.pinned; return result; }
    internal void SetPinned(bool value) { pinned = value; }
    /// <summary>
    /// Passes this item to the visitor's Visit, so the visitor decides what to do with a
    /// CanvasItem.
    /// </summary>
    public void Attach(IVisitor7 visitor) { IVisitor7 target = visitor; CanvasItem self = this; target.Visit(self); }
    /// <summary>
    /// Ascending by SortKey: an item with key 3 against one with key 7 returns -1 and sorts first,
    /// and equal keys return 0.
    /// </summary>
    public int CompareTo(CanvasItem other) { CanvasItem item = other; if (SortKey > item.SortKey) { return 1; } if (SortKey < item.SortKey) { return -1; } return 0; }
    /// <summary>
    /// Only the payload reference is cleared, so Data() returns null afterwards; location, size and
    /// flags are kept.
    /// </summary>
    public void Dispose() { data = null; }
}
