/// <summary>
/// An empty sealed class whose only member is a parameterless constructor.
/// </summary>
sealed class Placeholder7
{
	public Placeholder7()
	{
	}
}
