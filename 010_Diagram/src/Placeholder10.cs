/// <summary>
/// Sealed class with no fields or methods beyond an empty constructor.
/// </summary>
internal sealed class Placeholder10
{
	public Placeholder10()
	{
		
	}
}
