/// <summary>
/// Matches a URL when both its host and its protocol equal those of the stored origin. Port and
/// path are not compared.
/// </summary>
internal sealed class OriginMatcher : MatchRule
{
    private readonly Url origin;

    public OriginMatcher(Url origin)
    {
        this.origin = origin;
    }

    public override bool Matches(Url url)
    {
        if (url.Host != origin.Host)
        {
            return false;
        }
        return url.Protocol == origin.Protocol;
    }
}
