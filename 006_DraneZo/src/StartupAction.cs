/// <summary>
/// Guarded operation whose Execute calls Start on the object that GetState returns.
/// </summary>
internal sealed class StartupAction : GuardedOperation
{
	protected override void Execute()
	{
		GetState().Start();
	}
}
