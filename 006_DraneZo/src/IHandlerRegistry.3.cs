/// <summary>
/// Attaches, detaches or resets a dhi handler.
/// </summary>
internal interface IHandlerRegistry
{
	void Attach(dhi handler);

	void Detach(dhi handler);

	void Reset(dhi handler);
}
