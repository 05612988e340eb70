/*
 * Holds edge coordinates, size and a mutable child list, and hands itself to a visitor through
 * Accept. Edges and size are stored independently, so nothing keeps width equal to right minus
 * left.
 */
using System.Collections.Generic;

internal sealed class GroupElement2 : IVisitorTarget
{
    private float left;
    private float top;
    private float right;
    private float bottom;
    private float width;
    private float height;
    /// <summary>
    /// Created empty and returned by reference from GetChildren, so callers add or remove children
    /// on this same list.
    /// </summary>
    private List<IVisitorTarget> children = new List<IVisitorTarget>();

    public List<IVisitorTarget> GetChildren()
    {
        return children;
    }

    public float GetLeft()
    {
        return left;
    }

    public void SetLeft(float value)
    {
        left = value;
    }

    public float GetTop()
    {
        return top;
    }

    public void SetTop(float value)
    {
        top = value;
    }

    public float GetRight()
    {
        return right;
    }

    public void SetRight(float value)
    {
        right = value;
    }

    public float GetBottom()
    {
        return bottom;
    }

    public void SetBottom(float value)
    {
        bottom = value;
    }

    public float GetWidth()
    {
        return width;
    }

    public void SetWidth(float value)
    {
        width = value;
    }

    public float GetHeight()
    {
        return height;
    }

    public void SetHeight(float value)
    {
        height = value;
    }

    /// <summary>
    /// Double dispatch: the visitor's Visit overload for GroupElement2 handles this element,
    /// including any walk into its children.
    /// </summary>
    public void Accept(IVisitor5 visitor)
    {
        visitor.Visit(this);
    }
}
