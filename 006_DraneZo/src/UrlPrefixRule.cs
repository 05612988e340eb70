/// <summary>
/// Matches URLs with the same host and protocol whose path starts with the path of the URL given at
/// construction, after that copy's last cqxs entry has its Length set to 0.
/// </summary>
internal sealed class UrlPrefixRule : MatchRule
{
    private readonly Url prefix;

    public UrlPrefixRule(Url absolutePath)
    {
        prefix = new Url(absolutePath.Href);
        if (prefix.Components.cqxs.Count > 0)
        {
            prefix.Components.cqxs[prefix.Components.cqxs.Count - 1].Length = 0;
        }
    }

    public override bool Matches(Url absolutePathObj)
    {
        if (absolutePathObj.Host == prefix.Host && absolutePathObj.Protocol == prefix.Protocol)
        {
            return absolutePathObj.Pathname.StartsWith(prefix.Pathname);
        }

        return false;
    }
}
