/// <summary>
/// Creates one ErrorLogger3 up front; GetLogger always returns that instance.
/// </summary>
internal sealed class StoreHolder : IHandleProvider
{
	private ErrorLogger3 logger;

	public StoreHolder()
	{
		logger = new ErrorLogger3();
	}

	public ILogger2 GetLogger()
	{
		return logger;
	}
}
