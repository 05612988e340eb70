/// <summary>
/// Hands the code held by the context, taken as a CodeHolder, to the current handler's clfr.
/// </summary>
internal sealed class ActionRunner : GuardedOperation
{
	protected override void Execute()
	{
		CodeHolder holder = GetContext() as CodeHolder;
		GetCurrentHandler().clfr(holder.GetCode());
	}
}
