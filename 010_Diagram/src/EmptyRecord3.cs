/// <summary>
/// Declares no fields or members beyond a parameterless constructor.
/// </summary>
internal sealed class EmptyRecord3
{
	public EmptyRecord3()
	{
	}
}
