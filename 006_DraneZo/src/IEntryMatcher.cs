/*
 * Tests LayoutOptions2 values against a pattern, which it also exposes.
 */
using DraneZo;

internal interface IEntryMatcher
{
    bool Matches(LayoutOptions2 p0);

    LayoutOptions2 GetPattern();
}
