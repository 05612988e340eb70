/// <summary>
/// Adds nothing to ReservedNameList except a public parameterless constructor.
/// </summary>
internal sealed class DefaultContainer : ReservedNameList
{
	public DefaultContainer()
	{
	}
}
