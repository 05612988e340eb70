/// <summary>
/// Sealed DefaultNameList subclass; its empty constructor adds no state of its own.
/// </summary>
internal sealed class DefaultProvider : DefaultNameList
{
	public DefaultProvider()
	{
	}
}
