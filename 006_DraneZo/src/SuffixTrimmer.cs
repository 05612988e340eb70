/*
 * Rewrites text by replacing every occurrence of one decoded string with another, prefixed by a
 * further string when the scope is enabled.
 */
using System;

internal sealed class SuffixTrimmer : TextFilter
{
    public override string Apply(string value, ScopeContext2 scope)
    {
        string text = string.Empty;
        if (scope.GetIsEnabled())
        {
            text = StringDecoder2.GetString(1580726710);
        }

        text += value.Replace(StringDecoder2.GetString(1580706464), StringDecoder2.GetString(1580264646));
        // When the input ends with the searched string, the last four characters of the result are
        // removed.
        if (value.EndsWith(StringDecoder2.GetString(1580706464), StringComparison.Ordinal))
        {
            text = text.Remove(text.Length - 4);
        }

        return text;
    }
}
