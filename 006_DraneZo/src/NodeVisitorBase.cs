/// <summary>
/// Abstract base whose subclasses implement Visit for a qqx node.
/// </summary>
internal abstract class NodeVisitorBase
{
	public abstract void Visit(qqx node);
}
