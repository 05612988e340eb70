/*
 * Holds the position, size, raw data and flags of one element, which is visited through
 * IShapeVisitor and sorted by its order field. CompareTo reads nothing but order, so elements with
 * equal order compare as equal and may change places under an unstable sort such as List.Sort.
 */
using System;
using System.Drawing;

internal sealed class SortableElement : IResultSink, System.IComparable<SortableElement>
{
    private PointF position;
    private SizeF size;
    private byte[] data;
    private bool initialized;
    private bool modified;
    private bool visible;
    private bool flagged;
    internal bool selected;
    /// <summary>
    /// The only sort key; it is internal and has no accessor.
    /// </summary>
    internal int order;
    private ActionReader owner;
    public PointF Position()
    {
        return position;
    }
    public void
     SetPosition(PointF value)
    {
        position = value;
    }
    public SizeF Size()
    {
        return size;
    }
    public void
     SetSize(SizeF value)
    {
        size = value;
    }
    public byte[] Data()
    {
        return data;
    }
    public void
     SetData(byte[] value)
    {
        data = value;
    }
    public bool Visible()
    {
        return visible;
    }
    public void SetVisible(bool value)
    {
        visible = value;
    }
    internal bool Flagged()
    {
        return flagged;
    }
    internal void SetFlagged(bool value)
    {
        flagged = value;
    }
    public ActionReader Owner()
    {
        return owner;
    }
    public void SetOwner(ActionReader reader)
    {
        owner = reader;
    }
    /// <summary>
    /// The visitor's Visit overload is chosen for the SortableElement type, and it receives this
    /// element.
    /// </summary>
    public void Accept(IShapeVisitor visitor)
    {
        visitor.Visit(this);
    }
    /// <summary>
    /// Example: order 3 against 5 gives -1, 5 against 3 gives 1, and equal orders give 0. A null
    /// other throws NullReferenceException.
    /// </summary>
    public int CompareTo(SortableElement other)
    {
        if (order > other.order)
            return 1;
        if (order < other.order)
            return -1;
        return 0;
    }
}
