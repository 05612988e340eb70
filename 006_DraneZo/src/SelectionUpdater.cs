/// <summary>
/// Casts the context to eso and passes its bjrt value to the current handler's clgf.
/// </summary>
internal sealed class SelectionUpdater : GuardedOperation
{
	protected override void Execute()
	{
		eso context = GetContext() as eso;
		GetCurrentHandler().clgf(context.bjrt());
	}
}
