/// <summary>
/// Transforms a node at an index, given patch options and a context.
/// </summary>
internal interface IMutator
{
	Node Transform(int index, Node node, IPatchOptions options, IPatchContext context);
}
