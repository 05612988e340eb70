/*
 * Holds a path shape's GraphicsPath, fill style, brush and child shapes, all set and read through
 * plain accessors; the base constructor tags the node with sxb.Path.
 */
using System.Drawing.Drawing2D;
using System.Collections.Generic;

internal sealed class PathNode : ShapeNode
{
    private GraphicsPath path;

    private List<ShapeNode> children = new List<ShapeNode>();

    private FillStyle fillStyle;

    private System.Drawing.Brush brush;

    public PathNode()
        : base(sxb.Path)
    {
    }

    public GraphicsPath GetPath()
    {
        return path;
    }

    public void SetPath(GraphicsPath value)
    {
        path = value;
    }

    public FillStyle GetFillStyle()
    {
        return fillStyle;
    }

    public void SetFillStyle(FillStyle value)
    {
        fillStyle = value;
    }

    public System.Drawing.Brush GetBrush()
    {
        return brush;
    }

    public void SetBrush(System.Drawing.Brush value)
    {
        brush = value;
    }

    public int GetChildCount()
    {
        return children.Count;
    }

    /// <summary>
    /// ggwk runs with this node before the child is stored, so if it throws, the child is not
    /// added; a null child throws at that call.
    /// </summary>
    public void AddChild(ShapeNode child)
    {
        child.ggwk(this);
        children.Add(child);
    }
}
