/*
 * PositionedElement3 presents a laid-out node as an invisible element whose bounds come from that
 * node and whose location cannot be set. ValueWrapper is a plain-text descriptor that pushes one
 * stored value onto a stack.
 */
using System.Drawing;

internal sealed class PositionedElement3 : ElementGroup
{
    private RectangleF cachedBounds;
    private readonly LayoutNode11 layoutNode;

    internal PositionedElement3(LayoutNode11 node)
    {
        layoutNode = node;
        // Layout runs before Bounds is read, so the cached bounds start as the laid-out size.
        layoutNode.Layout(this);
        cachedBounds = layoutNode.Bounds();
    }

    internal override void ApplyStyle(SizedItem item)
    {
        base.ApplyStyle(item);
        // Adds a transparent-filled rectangle over the node's current bounds to the item.
        GraphicsPath2 path = GraphicsPath2.FromRectangle(GetBounds2());
        path.SetFillPaint(new StrokeStyle5(ColorValue9.Transparent));
        item.AddElement(path);
    }

    internal LayoutNode11 GetOwner()
    {
        return layoutNode;
    }

    /// <summary>
    /// Reads the node on each call, unlike GetCachedBounds, which changes only through the
    /// constructor and SetCachedBounds.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal override RectangleF GetBounds2()
    {
        return layoutNode.Bounds();
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override PointF GetLocation()
    {
        return layoutNode.Bounds().Location;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override void SetLocation(PointF location)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override bool IsVisible()
    {
        return false;
    }

    internal RectangleF GetCachedBounds()
    {
        return cachedBounds;
    }

    internal void SetCachedBounds(RectangleF bounds)
    {
        cachedBounds = bounds;
    }

    public override PositionedElement3 GetParent()
    {
        return this;
    }
}

internal sealed class ValueWrapper : Descriptor3
{
    private readonly object value;

    internal ValueWrapper(object value)
    {
        this.value = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int Weight()
    {
        return 1;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetContentType()
    {
        return "text/plain";
    }

    /// <summary>
    /// Pushes exactly one value, null included, and reports 1.
    /// </summary>
    public override int Accept(ValueStack2 stack)
    {
        stack.Push(value);
        return 1;
    }

    public override string ToString()
    {
        // A null value is shown as the text null.
        object shown = value ?? "null";
        return GetContentType() + ", " + shown;
    }
}
