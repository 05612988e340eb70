/// <summary>
/// Three flow categories, Any, Block and Flow, numbered 0 to 2.
/// </summary>
internal enum FlowKind
{
	Any,
	Block,
	Flow,
}
