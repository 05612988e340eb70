/// <summary>
/// Process-wide singleton, created once by the static constructor, that owns a single Registry and
/// returns the same one to every caller.
/// </summary>
internal sealed class ContextHolder
{
	private Registry context;

	private static ContextHolder instance;

	static ContextHolder()
	{
		instance = new ContextHolder();
	}

	private ContextHolder()
	{
		context = new Registry();
	}

	public static ContextHolder GetInstance()
	{
		return instance;
	}

	public Registry GetContext()
	{
		return context;
	}
}
