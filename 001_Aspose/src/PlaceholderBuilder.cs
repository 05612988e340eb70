/// <summary>
/// Has no state and no members other than a public parameterless constructor.
/// </summary>
internal sealed class PlaceholderBuilder
{
	public PlaceholderBuilder()
	{
	}
}
