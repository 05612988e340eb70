/// <summary>
/// Holds no state and has only a public parameterless constructor.
/// </summary>
internal sealed class EmptyStateHolder
{
	public EmptyStateHolder()
	{
	}
}
