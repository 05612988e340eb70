/// <summary>
/// Exposes one method, ResetState, for resetting an object's state.
/// </summary>
internal interface IStateResettable
{
	void ResetState();
}
