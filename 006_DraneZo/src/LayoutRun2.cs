/*
 * Holds a layout run's text offset and length, its style, child nodes, order, level and measured
 * width and height as a mutable value type behind get and set pairs. Since it is a struct, calling
 * a setter on a copy leaves the original unchanged, while the children list is one shared
 * reference across all copies.
 */
using System.Collections.Generic;

internal struct LayoutRun2 : ILayoutNode
{
    private int offset;
    private int length;
    private List<ILayoutNode> children;
    private int level;
    private int order;
    private ITextMetrics style;
    private float width;
    private float height;

    public LayoutRun2(int offset, int length, ITextMetrics style, System.Collections.Generic.List<ILayoutNode> children, int order, float width, float height, int level)
    {
        // Assigning a default instance sets every field to zero or null first, which lets the
        // constructor call the instance setters below.
        this = new LayoutRun2();

        SetOffset(offset);

        SetLength(length);

        SetStyle(style);

        // Only the reference is stored, so later changes to the caller's list show up through
        // GetChildren.
        SetChildren(children);

        SetOrder(order);

        SetWidth(width);

        SetHeight(height);

        SetLevel(level);
    }

    public int GetOffset()
    {
        LayoutRun2 local = this;
        return local.offset;
    }

    public void SetOffset(int value)
    {
        offset = value;
    }

    public int GetLength()
    {
        LayoutRun2 local = this;
        return local.length;
    }

    public void SetLength(int value)
    {
        length = value;
    }

    public List<ILayoutNode> GetChildren()
    {
        LayoutRun2 local = this;
        return local.children;
    }

    public void SetChildren(List<ILayoutNode> value)
    {
        children = value;
    }

    public int GetLevel()
    {
        LayoutRun2 local = this;
        return local.level;
    }

    public void SetLevel(int value)
    {
        level = value;
    }

    public int GetOrder()
    {
        LayoutRun2 local = this;
        return local.order;
    }

    public void SetOrder(int value)
    {
        order = value;
    }

    public ITextMetrics GetStyle()
    {
        LayoutRun2 local = this;
        return local.style;
    }

    public void SetStyle(ITextMetrics value)
    {
        style = value;
    }

    public float GetWidth()
    {
        LayoutRun2 local = this;
        return local.width;
    }

    public void SetWidth(float value)
    {
        width = value;
    }

    public float GetHeight()
    {
        LayoutRun2 local = this;
        return local.height;
    }

    public void SetHeight(float value)
    {
        height = value;
    }
}
