/*
 * Ranks five property ids into four fixed priority levels. HigherPriority returns the
 * higher-ranked of two ids and keeps the first one on a tie.
 */
using System;

internal sealed class PriorityResolver
{
    private static int GetPriority(int property)
    {
        switch ((PropertyId)property)
        {
            case PropertyId.FO_CHANGE_BAR_END:
                return 0;
            case PropertyId.FO_INDEX_PAGE_NUMBER_SUFFIX:
                return 1;
            case PropertyId.PR_FONT_SIZE_ADJUST:
                return 2;
            case PropertyId.FO_MARKER:
            case PropertyId.PR_FONT:
                return 3;
            default:
                // Any other id throws, so both arguments to HigherPriority must be among the ids
                // listed above.
                throw new ArgumentException(StringTable5.Lookup(-843821975) + property);
        }
    }

    public static int HigherPriority(int first, int second)
    {
        int firstPriority = GetPriority(first);
        int secondPriority = GetPriority(second);
        // For example, FO_CHANGE_BAR_END (0) against PR_FONT (3) returns PR_FONT. FO_MARKER
        // against PR_FONT is a tie and returns the first argument.
        if (firstPriority < secondPriority)
        {
            return second;
        }

        return first;
    }
}
