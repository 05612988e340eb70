/*
 * Grants access only when the anchor href in the current render state exactly matches the href
 * given at construction.
 */
using System;

internal sealed class AnchorHrefMatcher : AccessCheckBase
{
    private readonly string expectedHref;

    public AnchorHrefMatcher(string href)
    {
        expectedHref = href;
    }

    public override bool IsAllowed(IRenderContext context)
    {
        IRenderContext current = context;
        string href = current.GetRenderState().GetAnchor().Href;
        string mask = expectedHref;
        // The comparison is ordinal and case-sensitive, and a null anchor href throws.
        bool match = href.Equals(mask);
        return match;
    }
}
