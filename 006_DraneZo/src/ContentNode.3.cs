/// <summary>
/// Abstract node that subclasses apply to an IStrokeSource and copy through Clone, which returns
/// another ContentNode.
/// </summary>
internal abstract class ContentNode
{
    public abstract void Apply(IStrokeSource source);
    public abstract ContentNode Clone();
}
