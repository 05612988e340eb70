/*
 * Abstract base for tree nodes: each keeps a visibility flag (true by default), a name, a parent
 * link and a header collection that the constructor creates with the node as its owner, while
 * subclasses supply visitor and renderer dispatch and type lookup.
 */
using System;
using System.ComponentModel;
using System.Drawing;

/// <summary>
/// ExpandableObjectConverter lets property grids show a node's members as an expandable entry.
/// </summary>
[System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
internal abstract class Node5
{
    private bool visible = true;
    private string name = string.Empty;
    private Node5 parent;
    private HeaderCollection2 resources;
    protected bool disposed;
    [SkipPort(true)]
    public abstract void Accept(NodeVisitor8 visitor);
    [SkipPort(true)]
    public abstract void Accept(ElementRenderer4 renderer);
    public abstract Node5 GetByType(Type type);
    protected Node5()
    {
        resources = new HeaderCollection2(this);
        visible = true;
    }
    public bool GetVisible()
    {
        return visible;
    }
    public void SetVisible(bool value)
    {
        visible = value;
    }
    public string GetName()
    {
        return name;
    }
    public void SetName(string value)
    {
        name = value;
    }
    public Node5 GetParent()
    {
        return parent;
    }
    public void SetParent(Node5 value)
    {
        parent = value;
    }
    public virtual HeaderCollection2 GetResources()
    {
        return resources;
    }
    /// <summary>
    /// After release GetResources returns null and disposed is true; a second call only sets the
    /// flag again.
    /// </summary>
    internal virtual void ReleaseResources()
    {
        if (resources != null)
        {
            resources.Clear();
            resources = null;
        }
        disposed = true;
    }
    /// <summary>
    /// Does nothing here; overrides may change the point and correction passed by reference.
    /// </summary>
    public virtual void AdjustPoints(ref PointF p, ref PointF prevCorrection, TransformMatrix4 cur_ctm)
    {
    }
}
