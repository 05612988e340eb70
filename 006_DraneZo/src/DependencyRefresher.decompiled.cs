/// <summary>
/// For each item in the context, which is cast to ElementGroup3, builds a wrapper operation and
/// runs it only when one was created and reports that it can execute.
/// </summary>
internal sealed class DependencyRefresher : GuardedOperation
{
	protected override void Execute()
	{
		foreach (Pair6 item in (GetContext() as ElementGroup3).GetItems())
		{
			GuardedOperation operation = WrapperFactory3.CreateWrapper(item);
			if (operation != null && operation.CanExecute())
			{
				operation.Run();
			}
		}
	}
}
