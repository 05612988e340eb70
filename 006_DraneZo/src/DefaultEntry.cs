/// <summary>
/// A ComponentContainer whose GetName always returns "Pages".
/// </summary>
internal sealed class DefaultEntry : ComponentContainer
{
	internal override string GetName()
	{
		return "Pages";
	}
}
