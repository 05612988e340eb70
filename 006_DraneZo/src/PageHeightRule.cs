/// <summary>
/// Passes when folj().gfvi() is at most the page's dveh dimension, equality included.
/// </summary>
internal sealed class PageHeightRule : RuleBase {
    public override bool IsHeightWithinLimit(PageInfo page) {
        double limit = folj().gfvi();
        return limit <= page.__n700cf6078ae49ccabfb32b42().agra().avcp(PageDimension.dveh);
    }
}
