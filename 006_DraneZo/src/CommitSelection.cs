/// <summary>
/// Hands the result of the context Selection2's aiki() to the current handler's clft.
/// </summary>
internal sealed class CommitSelection : GuardedOperation
{
	protected override void Execute()
	{
		Selection2 selection = GetContext() as Selection2;
		GetCurrentHandler().clft(selection.aiki());
	}
}
