internal sealed class CurrentHandlerOperation : GuardedOperation
{
	protected override void Execute()
	{
		// Does no work itself; it makes one clhl call on whatever GetCurrentHandler returns.
		GetCurrentHandler().clhl();
	}
}
