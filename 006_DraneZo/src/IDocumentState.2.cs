/// <summary>
/// Exposes a KeyedCache state, parameterless Begin and End calls, and a dirty-flag setter.
/// </summary>
internal interface IDocumentState
{
	KeyedCache GetState();

	void Begin();

	void End();

	void SetDirty(bool value);
}
