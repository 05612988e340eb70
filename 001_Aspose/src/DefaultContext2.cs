/// <summary>
/// Holds no state and declares only an empty constructor.
/// </summary>
internal sealed class DefaultContext2
{
	public DefaultContext2()
	{
	}
}
