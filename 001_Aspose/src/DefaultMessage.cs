/// <summary>
/// Empty subclass of ReservedKeywordList with only a parameterless constructor.
/// </summary>
internal sealed class DefaultMessage : ReservedKeywordList
{
	public DefaultMessage()
	{
	}
}
