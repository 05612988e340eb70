/// <summary>
/// Matches only the exact, case-sensitive name "state" and needs no context.
/// </summary>
internal sealed class StringMatcher2 : ContentProcessor4
{
	public override bool IsMatch(string name)
	{
		return "state".Equals(name);
	}

	public override bool ContextRequired()
	{
		return false;
	}
}
