/// <summary>
/// Passes the ItemState context's gwtl value to the current handler's clgk.
/// </summary>
internal sealed class ItemApplier : GuardedOperation
{
	protected override void Execute()
	{
		ItemState state = GetContext() as ItemState;
		GetCurrentHandler().clgk(state.gwtl());
	}
}
