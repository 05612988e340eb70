/// <summary>
/// Wraps a single action, run through the parameterless Execute.
/// </summary>
internal interface IDisposableAction
{
	void Execute();
}
