/*
 * Strategy base for combining two FoTagDescriptors, together with static helpers. ForFlag maps a
 * property ID to a shared strategy instance, and Invert swaps paired orientation codes. Two rank
 * tables order general property IDs and table property IDs so they can be compared.
 */
using System;

internal abstract class PriorityStrategy
{
    /// <summary>
    /// Created on the first key-reference request in ForFlag and returned to every later caller.
    /// </summary>
    private static PriorityStrategy defaultStrategy;

    private static PriorityStrategy alternateStrategy;

    public abstract FoTagDescriptor Combine(FoTagDescriptor first, FoTagDescriptor second, bool flag);

    public abstract FoTagDescriptor Combine(FoTagDescriptor first, FoTagDescriptor second);

    /// <summary>
    /// Any ID other than the two handled cases throws ArgumentException.
    /// </summary>
    public static PriorityStrategy ForFlag(int value)
    {
        switch ((PropertyId)value)
        {
            case PropertyId.FO_INDEX_KEY_REFERENCE:
                if (defaultStrategy == null)
                {
                    defaultStrategy = new BestCandidateSelector();
                }
                return defaultStrategy;
            case PropertyId.FO_INDEX_PAGE_NUMBER_PREFIX:
                return alternateStrategy;
            default:
                throw new ArgumentException("Unknown reference orientation.");
        }
    }

    /// <summary>
    /// Swaps 0 with 1 and 2 with 3, so applying it twice returns the input; any other value throws.
    /// </summary>
    public static int Invert(int value)
    {
        switch (value)
        {
            case 0:
                return 1;
            case 1:
                return 0;
            case 2:
                return 3;
            case 3:
                return 2;
            default:
                throw new ArgumentException("Bad value for reference orientation");
        }
    }

    /// <summary>
    /// True only for 0 and 1; for example, 2 or −1 gives false.
    /// </summary>
    protected bool IsEnabledValue(int value)
    {
        if (value != 0)
        {
            return value == 1;
        }
        return true;
    }

    /// <summary>
    /// Compares the two ranks directly and returns only the sign: −1, 0 or 1.
    /// </summary>
    private static int Compare(int first, int second)
    {
        if (first < second)
        {
            return -1;
        }
        if (first == second)
        {
            return 0;
        }
        return 1;
    }

    /// <summary>
    /// Ranks run from −7 for the scaling value citation up to 0 for the instream foreign object. An
    /// ID outside this table throws, with its value in the message.
    /// </summary>
    private static int GetPriority(int value)
    {
        switch ((PropertyId)value)
        {
            case PropertyId.PR_KEEP_WITH_PREVIOUS:
                return -1;
            case PropertyId.FO_SCALING_VALUE_CITATION:
                return -7;
            case PropertyId.FO_PAGE_SEQUENCE_WRAPPER:
                return -6;
            case PropertyId.PR_FONT_FAMILY:
                return -5;
            case PropertyId.PR_HYPHENATION_LADDER_COUNT:
                return -4;
            case PropertyId.FO_INDEX_PAGE_CITATION_RANGE_SEPARATOR:
                return -2;
            case PropertyId.FO_INLINE_CONTAINER:
                return -3;
            case PropertyId.FO_INSTREAM_FOREIGN_OBJECT:
                return 0;
            default:
                throw new InvalidOperationException("Got an unexpected property ID: " + value);
        }
    }

    /// <summary>
    /// For example, PR_FONT_FAMILY (−5) against PR_KEEP_WITH_PREVIOUS (−1) gives −1. Both arguments
    /// must appear in the GetPriority table.
    /// </summary>
    internal static int ComparePriority(int first, int second)
    {
        int firstPriority = GetPriority(first);
        int secondPriority = GetPriority(second);
        return Compare(firstPriority, secondPriority);
    }

    /// <summary>
    /// Outer table elements rank lower: table −4, column −3, body, header and footer −2, row −1 and
    /// cell 0. Other IDs throw.
    /// </summary>
    private static int GetTablePriority(int value)
    {
        switch ((PropertyId)value)
        {
            case PropertyId.FO_TABLE:
                return -4;
            case PropertyId.FO_TABLE_BODY:
            case PropertyId.FO_TABLE_FOOTER:
            case PropertyId.FO_TABLE_HEADER:
                return -2;
            case PropertyId.FO_TABLE_COLUMN:
                return -3;
            case PropertyId.FO_TABLE_ROW:
                return -1;
            case PropertyId.FO_TABLE_CELL:
                return 0;
            default:
                throw new InvalidOperationException();
        }
    }

    /// <summary>
    /// For example, FO_TABLE_ROW against FO_TABLE_CELL compares −1 with 0 and gives −1, while body
    /// against header gives 0.
    /// </summary>
    internal static int CompareTablePriority(int first, int second)
    {
        int firstPriority = GetTablePriority(first);
        int secondPriority = GetTablePriority(second);
        return Compare(firstPriority, secondPriority);
    }
}
