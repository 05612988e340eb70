/// <summary>
/// Links two IMetricsSource values into an INodeCollection2, given either directly or as
/// LinkedListNode entries.
/// </summary>
internal interface ILinker
{
	INodeCollection2 Link(IMetricsSource p0, IMetricsSource p1);

	INodeCollection2 LinkNodes(System.Collections.Generic.LinkedListNode<IMetricsSource> p0, System.Collections.Generic.LinkedListNode<IMetricsSource> p1);
}
