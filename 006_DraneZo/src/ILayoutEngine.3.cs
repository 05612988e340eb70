/// <summary>
/// Lays out xs content for a session with bhi options and a measureOnly flag, returning an
/// IMatrixTransform; Begin, End, Reset and Apply complete the contract.
/// </summary>
internal interface ILayoutEngine
{
	IMatrixTransform Layout(IDocumentSession3 session, xs content, bhi options, bool measureOnly);

	void Begin();

	void End();

	void Reset();

	void Apply(IMatrixTransform transform);
}
