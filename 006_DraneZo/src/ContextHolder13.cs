/// <summary>
/// Holds one FontConfig reference that callers read and replace; it starts as null.
/// </summary>
internal sealed class ContextHolder13
{
	private FontConfig context;

	public FontConfig GetContext()
	{
		return context;
	}

	public void SetContext(FontConfig value)
	{
		context = value;
	}
}
