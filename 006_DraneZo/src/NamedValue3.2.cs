/*
 * Holds two types. NamedValue3 is a mutable id/name/data triple whose name check is delegated to
 * StreamCopier. LayoutElement3 wraps an IPlacementLayout and caches a position and size read from
 * it at construction. It reads visibility and anchor style from that owner on demand and lets
 * callers overwrite the cached values. It also offers virtual hooks for measuring, container
 * checks and splitting.
 */
using System;
using System.Drawing;

internal sealed class NamedValue3
{
    public int Id;
    public string Name;
    public object Data;

    public NamedValue3(int id, string name, object data)
    {
        Id = id;
        Name = name;
        Data = data;
    }

    public bool HasValidName()
    {
        return StreamCopier.IsValidName(this.Name);
    }
}

internal class LayoutElement3
{
    private readonly IPlacementLayout _restriction;
    private PointF _location = PointF.Empty;
    private SizeF _size = SizeF.Empty;

    public LayoutElement3(IPlacementLayout restriction)
    {
        _restriction = restriction;
        IStyleMetrics metrics = GetOwner();
        // The owner is dereferenced here, so a null restriction fails during construction. X comes
        // from GetTop and Y from GetRight.
        _location = new PointF(metrics.GetTop(), metrics.GetRight());
        ISized sized = GetOwner();
        _size = sized.Size();
    }

    public bool IsHidden()
    {
        // The owner must be castable to ChildNode5. A missing item counts as visible, and only the
        // Hidden or Inactive states count as hidden.
        ConverterBase4 visibility = ((ChildNode5)(object)_restriction).FindItem(StringTable5.Lookup(-844307213));
        return visibility != null
               && ((ValueParser.VisibilityState)visibility.GetValue() == ValueParser.VisibilityState.Hidden
                   || (ValueParser.VisibilityState)visibility.GetValue() == ValueParser.VisibilityState.Inactive);
    }

    internal IPlacementLayout GetOwner()
    {
        return _restriction;
    }

    internal PointF GetPosition()
    {
        return _location;
    }

    internal void SetPosition(PointF location)
    {
        _location = location;
    }

    internal ValueParser.AnchorPosition GetStyle()
    {
        IPlacementLayout owner = GetOwner();
        if (owner == null)
            throw new ArgumentException();
        // A null owner throws ArgumentException instead of returning a default style.
        return owner.GetSize();
    }

    protected virtual SizeF MeasureSize()
    {
        return _size;
    }

    internal SizeF GetCachedSize()
    {
        return _size;
    }

    /// <summary>
    /// GetSize goes through the virtual MeasureSize, so a subclass can report a measured size,
    /// while GetCachedSize always returns the stored field.
    /// </summary>
    internal SizeF GetSize()
    {
        return MeasureSize();
    }

    internal void SetSize(SizeF amount)
    {
        _size = amount;
    }

    internal virtual bool IsContainer()
    {
        return false;
    }

    /// <summary>
    /// The base split does not divide anything: both halves are this same element.
    /// </summary>
    internal virtual LayoutElement3[] Split(float size, DescriptorProvider border)
    {
        var ret = new LayoutElement3[2];
        ret[0] = this;
        ret[1] = this;
        return ret;
    }

    internal virtual LayoutElement3[] Split(float size, DescriptorProvider border, int suppression)
    {
        LayoutElement3[] ret = new LayoutElement3[2];
        ret[0] = this;
        ret[1] = this;
        return ret;
    }
}
