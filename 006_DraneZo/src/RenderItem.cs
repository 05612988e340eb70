using System;
using System.Drawing;

/// <summary>
/// Holds a drawable item's position, size, byte data and state flags; it accepts visitors and sorts
/// by its Order field.
/// </summary>
internal sealed class RenderItem : IVisitorSink, IDisposable, IComparable<RenderItem>
{
    private PointF position;
    private SizeF size;
    private byte[] data;
    private bool visible;
    private bool enabled;
    private bool locked;
    private bool dirty;
    internal bool IsSelected;
    internal int Order;

    public PointF GetPosition()
    {
        return this.position;
    }

    public void SetPosition(PointF value)
    {
        this.position = value;
    }

    public SizeF GetSize()
    {
        return this.size;
    }

    public void SetSize(SizeF value)
    {
        this.size = value;
    }

    public byte[] GetData()
    {
        return this.data;
    }

    public void SetData(byte[] value)
    {
        this.data = value;
    }

    public void SetVisible(bool value)
    {
        this.visible = value;
    }

    public void SetEnabled(bool value)
    {
        this.enabled = value;
    }

    public bool IsLocked()
    {
        return this.locked;
    }

    public void SetLocked(bool value)
    {
        this.locked = value;
    }

    internal bool IsDirty()
    {
        return this.dirty;
    }

    internal void SetDirty(bool value)
    {
        this.dirty = value;
    }

    public void Accept(IElementVisitor3 visitor)
    {
        // The visitor receives this item through its Visit method.
        visitor.Visit(this);
    }

    public int CompareTo(RenderItem other)
    {
        // Sorts ascending by Order: 2 against 5 gives -1, 5 against 5 gives 0, and 7 against 3
        // gives 1. other must be non-null, since its Order is read directly.
        if (Order <= other.Order) {
            return Order < other.Order
                ? -1
                : 0;
        }

        return 1;
    }

    public void Dispose()
    {
        // Dispose only drops the data reference, so GetData returns null afterward while every
        // other field keeps its value.
        this.data = null;
    }
}
