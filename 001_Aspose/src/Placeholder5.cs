/// <summary>
/// Holds no state and has only a parameterless constructor.
/// </summary>
internal sealed class Placeholder5
{
	public Placeholder5()
	{
	}
}
