/// <summary>
/// Matches when the element's anchor href equals the stored string, compared ordinally and
/// case-sensitively.
/// </summary>
internal sealed class HrefMatcher : BindingItem
{
    private readonly string href;

    public HrefMatcher(string value) { href = value; }

    public override bool Matches(RequestContext2 context) => context.GetElement().GetAnchor().Href.Equals(href);
}
