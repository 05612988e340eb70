/// <summary>
/// Single-method target that dispatches itself into the given IDocumentWriter4.
/// </summary>
internal interface IDispatchTarget
{
	void Dispatch(IDocumentWriter4 writer);
}
