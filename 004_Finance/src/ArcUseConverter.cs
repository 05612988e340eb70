/*
 * Converts between text and the ArcUse and mb enums by lowercasing the input and comparing it with
 * StringTable2 entries. FormatArcUse emits the same two entries that ParseArcUse accepts, so
 * Optional and Prohibited round-trip through text.
 */
using Aspose.Finance.Xbrl;

internal sealed class ArcUseConverter
{
    internal static ArcUse ParseArcUse(string text)
    {
        // Null, empty or unrecognized text yields Unspecified.
        ArcUse use = ArcUse.Unspecified;
        if (!string.IsNullOrEmpty(text))
        {
            // The text is lowercased with the current culture and then compared ordinally.
            text = text.ToLower();
            if (text.Equals(StringTable2.fmp(1901477358)))
            {
                use = ArcUse.Optional;
            }
            else if (text.Equals(StringTable2.fmp(1901477279)))
            {
                use = ArcUse.Prohibited;
            }
        }
        return use;
    }

    internal static mb ParseKind(string text)
    {
        // Third is both the fallback for null, empty or unknown text and an explicit match.
        mb kind = mb.Third;
        if (!string.IsNullOrEmpty(text))
        {
            text = text.ToLower();
            if (text.Equals(StringTable2.fmp(1901477262)))
            {
                kind = mb.First;
            }
            else if (text.Equals(StringTable2.fmp(1901477304)))
            {
                kind = mb.Second;
            }
            else if (text.Equals(StringTable2.fmp(1901556961)))
            {
                kind = mb.Third;
            }
        }
        return kind;
    }

    internal static string FormatArcUse(ArcUse use)
    {
        // Unspecified and any other value produce null.
        string text = null;
        if (use == ArcUse.Prohibited)
        {
            text = StringTable2.fmp(1901477279);
        }
        else if (use == ArcUse.Optional)
        {
            text = StringTable2.fmp(1901477358);
        }
        return text;
    }
}
