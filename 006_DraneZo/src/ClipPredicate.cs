/// <summary>
/// Asks the owner returned by GetOwner to run its fjir check on the provider and returns that
/// answer unchanged.
/// </summary>
internal sealed class ClipPredicate : MatchingFilter
{
	public override bool Check(NamedProvider provider)
	{
		return GetOwner().fjir(provider);
	}
}
