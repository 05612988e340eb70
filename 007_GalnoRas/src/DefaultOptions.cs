/// <summary>
/// Holds no state; only a parameterless constructor is declared.
/// </summary>
internal sealed class DefaultOptions
{
	public DefaultOptions()
	{
	}
}
