/// <summary>
/// Accepts a pair when its first item's link href equals the stored string.
/// </summary>
internal sealed class HrefMatchFilter : MatchRule
{
	private readonly string href;

	public HrefMatchFilter(string href)
	{
		this.href = href;
	}

	public override bool Matches(IPairHolder pair)
	{
		// Case-sensitive ordinal comparison; a null stored href never matches.
		return pair.GetFirst().GetLink().Href.Equals(this.href);
	}
}
