/// <summary>
/// Holds no state; its only member is a public parameterless constructor.
/// </summary>
internal sealed class EmptyType
{
	public EmptyType()
	{
	}
}
