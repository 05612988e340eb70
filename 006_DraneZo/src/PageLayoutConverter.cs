/*
 * Converts PageLayout values to string names and back. The six named layouts use the same decoded
 * strings in both directions, so each of them round-trips. An unlisted enum value gets a separate
 * fallback string. An unrecognised name becomes PageLayout.Default.
 */
using DraneZo;

internal sealed class PageLayoutConverter
{
    public static string ToName(PageLayout layout)
    {
        switch (layout)
        {
            case PageLayout.SinglePage:
                return StringDecoder2.GetString(1581210789);
            case PageLayout.OneColumn:
                return StringDecoder2.GetString(1581210804);
            case PageLayout.TwoColumnLeft:
                return StringDecoder2.GetString(1580957583);
            case PageLayout.TwoColumnRight:
                return StringDecoder2.GetString(1580957595);
            case PageLayout.TwoPageLeft:
                return StringDecoder2.GetString(1580957606);
            case PageLayout.TwoPageRight:
                return StringDecoder2.GetString(1580957616);
            default:
                // Covers Default and any other value not listed above.
                return StringDecoder2.GetString(1580712385);
        }
    }

    public static PageLayout FromName(string layout)
    {
        // The string == operator is an ordinal, case-sensitive match. A null layout matches
        // nothing and falls through to Default.
        if (layout == StringDecoder2.GetString(1581210789))
        {
            return PageLayout.SinglePage;
        }
        if (layout == StringDecoder2.GetString(1581210804))
        {
            return PageLayout.OneColumn;
        }
        if (layout == StringDecoder2.GetString(1580957583))
        {
            return PageLayout.TwoColumnLeft;
        }
        if (layout == StringDecoder2.GetString(1580957595))
        {
            return PageLayout.TwoColumnRight;
        }
        if (layout == StringDecoder2.GetString(1580957606))
        {
            return PageLayout.TwoPageLeft;
        }
        if (layout == StringDecoder2.GetString(1580957616))
        {
            return PageLayout.TwoPageRight;
        }
        // A name that matches none of the six strings, including a different-case spelling, maps
        // to Default.
        return PageLayout.Default;
    }
}
