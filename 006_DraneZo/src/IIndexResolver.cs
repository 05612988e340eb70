/// <summary>
/// Maps elements and nodes to ushort indices and reports a ulong capacity.
/// </summary>
internal interface IIndexResolver
{
	ushort ResolveIndex(Element6 element);
	ushort ResolveNodeIndex(Node4 node);
	ulong GetCapacity();
}
