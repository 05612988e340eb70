/// <summary>
/// Receives items of an IEndpointPair type as one array; T is contravariant, so a handler for a
/// base type also serves derived ones.
/// </summary>
internal interface IBatchHandler<in T> where T : IEndpointPair
{
	void HandleBatch(T[] items);
}
