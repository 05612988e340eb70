/// <summary>
/// Forwards the matrix and min/max width getters and setters to the object returned by
/// ApplyPendingTarget, so every access first goes through that call and throws InvalidCastException
/// if that object is not a BlockNode.
/// </summary>
internal sealed class DecoratedBlockNode : SpriteDecorator, BlockNode, IPropertySet, System.IDisposable, ILayoutState
{
    public FilterPrimitive GetMatrix()
    {
        return ((BlockNode)this.ApplyPendingTarget()).GetMatrix();
    }

    public void SetMatrix(
        FilterPrimitive value)
    {
        ((BlockNode)this.ApplyPendingTarget()).SetMatrix(value);
    }

    public System.Nullable<float> GetMinWidth()
    {
        return ((BlockNode)this.ApplyPendingTarget()).GetMinWidth();
    }

    public void SetMinWidth(
        System.Nullable<float> value)
    {
        ((BlockNode)this.ApplyPendingTarget()).SetMinWidth(value);
    }

    public System.Nullable<float> GetMaxWidth()
    {
        return ((BlockNode)this.ApplyPendingTarget()).GetMaxWidth();
    }

    public void SetMaxWidth(
        System.Nullable<float> value)
    {
        ((BlockNode)this.ApplyPendingTarget()).SetMaxWidth(value);
    }
}
