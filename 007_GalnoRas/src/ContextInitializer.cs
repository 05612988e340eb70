internal sealed partial class ContextInitializer
{
	private RequestSettings settings;

	/// <summary>
	/// Both constructors hand a fresh RequestSettings to SetSettings rather than assigning the
	/// field directly.
	/// </summary>
	public ContextInitializer()
	{
		this.SetSettings(new RequestSettings());
	}

	public ContextInitializer(Mode mode, string first, string second)
	{
		this.SetSettings(new RequestSettings(mode, first, second));
	}
}
