/// <summary>
/// Empty class: no fields, no behavior, only a parameterless constructor.
/// </summary>
internal sealed class DefaultContext
{
	public DefaultContext()
	{
	}
}
