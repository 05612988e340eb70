/*
 * Holds two small building blocks. RenderContext7 is a chain of rendering contexts in which each
 * context holds its parent and has one virtual hook per drawing operation. Each hook has an empty
 * body here, so a derived context draws only what it overrides and silently ignores the rest.
 * TreeNode16 is a named tree node with an enabled flag, a replaceable data payload and a list of
 * children created on first use.
 */
using System.Collections.Generic;
using System.Drawing;

internal class RenderContext7
{
    /// <summary>
    /// Null for a root context; GetParent returns it unchanged so callers can walk up the chain.
    /// </summary>
    private RenderContext7 parent;

    public RenderContext7(RenderContext7 parent)
    {
        this.parent = parent;
    }

    public RenderContext7 GetParent()
    {
        return this.parent;
    }

    /// <summary>
    /// Empty in the base class, so calling it on a plain RenderContext7 draws nothing.
    /// </summary>
    public virtual void DrawText(TextFont font, ColorValue9 foreground, ColorValue9 background, System.Drawing.PointF location, string text, System.Drawing.SizeF size, float angle, string style)
    {
    }

    public virtual void DrawQuad(System.Drawing.PointF first, System.Drawing.PointF second, System.Drawing.PointF third, System.Drawing.PointF fourth)
    {
    }

    public virtual void DrawCaption(System.Drawing.PointF location, string text)
    {
    }

    public virtual void DrawImage(System.Drawing.SizeF size, System.Drawing.PointF location, byte[] data, CropMargins margins, string name)
    {
    }

    public virtual void DrawPolyline(System.Collections.Generic.List<System.Drawing.PointF> points)
    {
    }

    public virtual void DrawTextBox(System.Drawing.PointF location, string text, System.Drawing.SizeF size, bool multiline)
    {
    }

    public virtual void DrawTable(System.Drawing.PointF location, string name, System.Collections.Generic.List<string> items, int selectedIndex, System.Drawing.RectangleF bounds)
    {
    }

    public virtual void DrawCheckbox(System.Drawing.PointF location, string name, bool isChecked, System.Drawing.RectangleF bounds)
    {
    }

    public virtual void DrawEllipse(System.Drawing.PointF center, System.Drawing.SizeF size, float startAngle, float sweepAngle)
    {
    }

    public virtual void DrawCanvas(ImageCanvas canvas)
    {
    }

    public virtual void DrawLabel(System.Drawing.PointF location, string text, int value)
    {
    }
}

internal sealed class TreeNode16
{
    private string name;

    private bool enabled;

    /// <summary>
    /// Stays null until the first AddChild call.
    /// </summary>
    private System.Collections.Generic.List<TreeNode16> children;

    private LabeledNode2 data;

    public TreeNode16(string name, bool enabled, LabeledNode2 data)
    {
        this.name = name;
        this.enabled = enabled;
        this.data = data;
    }

    public string GetName()
    {
        return this.name;
    }

    public bool IsEnabled()
    {
        return this.enabled;
    }

    public LabeledNode2 GetData()
    {
        return this.data;
    }

    /// <summary>
    /// Besides the children, data is the only thing that can change after construction; name and
    /// enabled are fixed.
    /// </summary>
    public void SetData(LabeledNode2 data)
    {
        this.data = data;
    }

    public void AddChild(TreeNode16 child)
    {
        if (this.children == null)
        {
            this.children = new System.Collections.Generic.List<TreeNode16>();
        }
        this.children.Add(child);
    }

    public System.Collections.Generic.List<TreeNode16> GetChildren()
    {
        if (this.children == null)
        {
            // With no children, a new empty list is returned on each call and is not stored, so
            // adding to it attaches nothing; AddChild must be used. Once a child exists, the
            // node's own list is returned, and changes made to it are seen by the node.
            return new System.Collections.Generic.List<TreeNode16>();
        }
        return this.children;
    }
}
