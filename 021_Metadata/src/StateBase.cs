/// <summary>
/// Abstract processing step that keeps the WorkbookLoader passed to its constructor and runs
/// through Process.
/// </summary>
internal abstract class StateBase
{
	private WorkbookLoader context;

	public StateBase(WorkbookLoader loader)
	{
		SetContext(loader);
	}

	protected WorkbookLoader GetContext()
	{
		return context;
	}

	private void SetContext(WorkbookLoader loader)
	{
		context = loader;
	}

	public abstract void Process();
}
