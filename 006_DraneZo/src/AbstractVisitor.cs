/// <summary>
/// Declares an abstract visitor whose single operation receives one lzs node.
/// </summary>
internal abstract class AbstractVisitor
{
    public abstract void Visit(lzs node);
}
