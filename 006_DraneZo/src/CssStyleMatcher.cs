/*
 * A style rule with a fixed name, a description and one pattern. It matches any style that lacks a
 * certain property, or whose value for that property does not contain the pattern.
 */
using System;

internal sealed class CssStyleMatcher : RuleBase2, IItemSource
{
    public CssStyleMatcher()
        : base(StringTable5.Lookup(-844762065), StringTable5.Lookup(-844762058))
    {
        SetDescription(StringTable5.Lookup(-844761897));
        SetPatterns(new string[1]
        {
            StringTable5.Lookup(-844761774),
        });
    }

    protected override bool MatchesStyle(ICssStyleDeclaration style)
    {
        if (style.GetPropertyCssValue(StringTable5.Lookup(-844761754)) != null)
        {
            // The text searched for here is the same looked-up string that the constructor passes
            // to SetPatterns.
            return !style.GetPropertyCssValue(StringTable5.Lookup(-844761754)).CSSText.Contains(StringTable5.Lookup(-844761774));
        }

        return true;
    }
}
