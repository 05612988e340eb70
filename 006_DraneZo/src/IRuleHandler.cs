/// <summary>
/// Serializable rule that checks a request, then tries to handle it from a position up to a limit.
/// </summary>
internal interface IRuleHandler : ISerializableRef
{
	bool CanHandle(IRequest request);

	bool TryHandle(IRequest request, ref int position, int limit);
}
