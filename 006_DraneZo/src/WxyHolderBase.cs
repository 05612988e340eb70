/// <summary>
/// Base for holders tied to a parent node. GetOwnerContext gives that node's parent, or null when
/// no node is set. Classification queries default to false, except IsRenderable, which is true;
/// subclasses may override them. The explicit IGraphicsState2 members return the holder itself, no
/// node stack, enabled and not dirty.
/// </summary>
abstract class WxyHolderBase : IGraphicsState2
{
    private NodeBase6 parentNode;

    public WxyHolderBase(NodeBase6 node)
    {
        parentNode = node;
    }

    public NodeBase6 GetParentNode()
    {
        return parentNode;
    }

    public void SetParentNode(NodeBase6 node)
    {
        parentNode = node;
    }

    public ILayoutNode2 GetOwnerContext()
    {
        if (parentNode == null)
        {
            return null;
        }

        return parentNode.GetParent();
    }

    public virtual bool CanHaveChildren()
    {
        return false;
    }

    public virtual bool IsReplaced()
    {
        return false;
    }

    public virtual bool IsVoid()
    {
        return false;
    }

    public virtual bool IsBlock()
    {
        return false;
    }

    public virtual bool IsInline()
    {
        return false;
    }

    public virtual bool IsFocusable()
    {
        return false;
    }

    public virtual bool IsSelectable()
    {
        return false;
    }

    public virtual bool IsRenderable()
    {
        return true;
    }

    WxyHolderBase IGraphicsState2.GetSelf()
    {
        return this;
    }

    NodeStack IGraphicsState2.GetNodeStack()
    {
        return null;
    }

    bool IGraphicsState2.IsEnabled()
    {
        return true;
    }

    bool IGraphicsState2.IsDirty()
    {
        return false;
    }
}
