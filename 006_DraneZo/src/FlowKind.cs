/// <summary>
/// Three flow kinds: Any, which is the zero default, Block and Flow.
/// </summary>
internal enum FlowKind
{
	Any = 0,
	Block = 1,
	Flow = 2
}
