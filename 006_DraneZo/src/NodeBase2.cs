/// <summary>
/// Abstract node that visits a StrokeStyle5 and clones itself.
/// </summary>
internal abstract class NodeBase2
{
    public abstract void Visit(StrokeStyle5 style);

    public abstract NodeBase2 Clone();
}
