/// <summary>
/// Holds one ToggleState, created when the class is first used, and returns that same instance as
/// its wf service on every call.
/// </summary>
internal static class ServiceLocator
{
	private static wf service;

	static ServiceLocator()
	{
		service = new ToggleState();
	}

	public static wf GetService()
	{
		return service;
	}
}
