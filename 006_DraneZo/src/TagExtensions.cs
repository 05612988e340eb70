/*
 * Reports whether a NamedSet holds a StringPair whose first and second strings both match fixed
 * decoded values, compared ordinally and case-sensitively.
 */
using System;

internal static class TagExtensions
{
    public static bool HasMatchingEntry(this NamedSet source)
    {
        // A null item array yields false instead of an exception.
        if (source.GetItems() != null)
        {
            return Array.Exists(source.GetItems(), MatchesEntry);
        }

        return false;
    }

    private static bool MatchesEntry(StringPair entry)
    {
        return string.Equals(entry.GetFirst(), StringDecoder2.GetString(1580698809), StringComparison.Ordinal)
            && string.Equals(entry.GetSecond(), StringDecoder2.GetString(1580464673), StringComparison.Ordinal);
    }
}
