/// <summary>
/// Base for shape layers that carry an optional AnnotationEntry source. It supplies default answers
/// for every state query: all are false except IsPrintable, which is true. Subclasses override only
/// the flags they need. The explicit IShapeLayer members report the object itself as its transform,
/// no style, renderable and unlocked.
/// </summary>
internal abstract class Edit : IShapeLayer
{
    private AnnotationEntry source;

    public Edit(AnnotationEntry source)
    {
        this.source = source;
    }

    public AnnotationEntry GetSource()
    {
        return source;
    }

    public void SetSource(AnnotationEntry value)
    {
        source = value;
    }

    /// <summary>
    /// With no source set, this returns null instead of converting, so callers must check the
    /// result for null.
    /// </summary>
    public ITreeNode GetSourceNode()
    {
        if (source == null)
        {
            return null;
        }
        return source.ToTreeNode();
    }

    public virtual bool IsHidden()
    {
        return false;
    }

    public virtual bool IsDisabled()
    {
        return false;
    }

    public virtual bool IsEmpty()
    {
        return false;
    }

    public virtual bool IsSelectable()
    {
        return false;
    }

    public virtual bool IsReadOnly()
    {
        return false;
    }

    public virtual bool IsDeferred()
    {
        return false;
    }

    public virtual bool IsTransparent()
    {
        return false;
    }

    public virtual bool IsPrintable()
    {
        return true;
    }

    /// <summary>
    /// The transform is the layer itself, so IShapeLayer callers get back this same Edit instance.
    /// </summary>
    Edit IShapeLayer.GetTransform()
    {
        return this;
    }

    ItemList3 IShapeLayer.GetStyle()
    {
        return null;
    }

    bool IShapeLayer.CanRender()
    {
        return true;
    }

    bool IShapeLayer.IsLocked()
    {
        return false;
    }
}
