using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Geometry node that groups child shapes. Its bounds are the union of the children's bounds passed
/// through TransformBounds, and ResetChildOrigins pushes the group's own items down to each child.
/// </summary>
internal sealed class ShapeGroup2 : GeometryBase
{
    private List<IShapeInfo> children;

    public ShapeGroup2()
    {
        children = new List<IShapeInfo>();
    }

    public List<IShapeInfo> Children()
    {
        return children;
    }

    public void Children(List<IShapeInfo> value)
    {
        children = value;
    }

    public override GeometryKind Kind()
    {
        return GeometryKind.Group;
    }

    public override RectangleF GetBounds()
    {
        if (children.Count == 0)
        {
            // With no children, the zero rectangle is returned without any transformation.
            return new RectangleF(0f, 0f, 0f, 0f);
        }

        RectangleF rectangleF = children[0].GetBounds();
        for (int i = 1; i < children.Count; i++)
        {
            RectangleF rect = children[i].GetBounds();
            rectangleF = RectangleF.Union(rectangleF, rect);
        }

        return TransformBounds(rectangleF);
    }

    public void ResetChildOrigins()
    {
        foreach (IShapeInfo item in children)
        {
            // Each child is moved to the origin and gets every item of this group appended to its
            // own list.
            item.SetOrigin(new PointF(0f, 0f));
            foreach (IBoundsProvider provider in GetItems())
            {
                item.GetItems().Add(provider);
            }
        }
    }
}
