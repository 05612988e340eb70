/// <summary>
/// Selects a hyphen separated segment of a value
/// </summary>
internal sealed class SegmentSelector : NodeResolver2
{
    /// <summary>
    /// Resolve node
    /// </summary>
    /// <param name="kind">Kind of selection</param>
    /// <param name="value">Value</param>
    /// <param name="resolver">Resolver</param>
    /// <param name="context">Context</param>
    /// <returns>Selected segment or null</returns>
    public override Value2 ResolveNode(int kind, Value2 value, ResolverNode resolver, ParseContext context)
    {
        // Kind 134 returns the text before the first hyphen, kind 81 the text between the first
        // and second hyphen; any other kind, or 81 without a hyphen, yields null.
        string text = value.GetText();
        int first = text.IndexOf('-');
        if (kind == 134)
        {
            if (first == -1)
            {
                // With no hyphen the whole value is the first segment, so the original value is
                // returned as is.
                return value;
            }
            return TextValue5.Intern(StringSlicer.Slice(text, 0, first));
        }
        if (kind == 81 && first != -1)
        {
            int second = text.IndexOf('-', first + 1);
            if (second != -1)
            {
                return TextValue5.Intern(StringSlicer.Slice(text, first + 1, second));
            }
            // With only one hyphen the second segment runs to the end, e.g. "a-b" gives "b".
            return TextValue5.Intern(text.Substring(first + 1));
        }
        return null;
    }
}
