/// <summary>
/// Carries no fields or behaviour; its only constructor takes no arguments and does nothing.
/// </summary>
internal sealed class EmptyPlaceholder
{
	public EmptyPlaceholder()
	{
	}
}
