/// <summary>
/// Keeps one shared on/off flag behind a static instance, and passes itself to each Session2 it
/// creates along with the writer.
/// </summary>
internal class SharedFlag
{
	private bool enabled;

	public static readonly SharedFlag Instance = new SharedFlag();

	internal bool GetEnabled()
	{
		return this.enabled;
	}

	internal void SetEnabled(bool value)
	{
		this.enabled = value;
	}

	protected internal virtual Session2 CreateSession(ContentWriter4 writer)
	{
		return new Session2(writer, this);
	}
}
