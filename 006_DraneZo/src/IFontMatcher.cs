/*
 * Decides whether a bookmark item matches the given font candidates, using an operator visitor and
 * match options, and returns true on a match.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Text;

internal interface IFontMatcher {
    bool Match(IBookmarkItem item, FontCandidate[] candidates, OperatorVisitor visitor, MatchOptions options);
}
