/// <summary>
/// Holds no state; its only constructor does nothing.
/// </summary>
internal sealed class EmptyPlaceholder2
{
	public EmptyPlaceholder2()
	{
	}
}
