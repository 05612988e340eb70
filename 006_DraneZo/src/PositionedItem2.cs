/*
 * A layout container that keeps a slot index and lays out its children left to right. Cells come
 * from the style set's painter and go through AddChild. Each child is placed after the combined
 * widths of the earlier ones, and the outer height is the tallest child's height.
 */
using System.Drawing;

internal sealed class PositionedItem2 : LayoutContainer
{
    private readonly int _slotIndex;

    public PositionedItem2(float width, Orientation2 orientation, int slotIndex, TableBuilder2 builder) : base(width, orientation, builder)
    {
        _slotIndex = slotIndex;
    }

    public int GetSlotIndex()
    {
        return _slotIndex;
    }

    public Element4 CreateAndArrange()
    {
        Element4 element = styleSet.GetPainter().CreateCell(this);
        AddChild(element);
        return element;
    }

    public override DrawableElement AddChild(DrawableElement child)
    {
        RectangleF bounds = GetBounds();
        // x is taken before base.AddChild so the new child's own width is not counted, e.g. X 5
        // with children of widths 20 and 30 gives 55.
        float x = bounds.X + SumChildWidths();
        DrawableElement added = base.AddChild(child);
        // Bounds are read again after adding, since adding the child may change them.
        bounds = GetBounds();
        PointF location = new PointF(x, bounds.Y + added.GetSize().Height);
        added.SetLocation2(location);
        return added;
    }

    public override float GetOuterHeight()
    {
        // With no children the height stays 0.
        float height = 0f;
        foreach (DrawableElement child in this)
        {
            height = child.GetSize().Height > height ? child.GetSize().Height : height;
        }
        return height;
    }
}
