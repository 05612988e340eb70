/*
 * Maps each operator kind to a display name from the string table, and maps names back to kinds.
 * GetOperatorName returns the name, returns null for Unspecified and throws for any unlisted
 * value. TryParse compares names exactly. TryParseIgnoreCase lowers the input and compares it with
 * GetLowerCaseName, which has its own strings for the twelve stripe and cross kinds and falls back
 * to GetOperatorName for the rest. Both parsers scan kinds from Nil to Pct95 in order and handle
 * Unspecified separately.
 */
using OperatorKind = ResourceSet3.OperatorKind;

internal static class OperatorNames
{
    /// <summary>
    /// Each listed kind returns one fixed table entry. Unspecified is the only listed kind that
    /// returns null, and the default branch falls through to the throw below.
    /// </summary>
    public static string GetOperatorName(OperatorKind kind)
    {
        switch (kind)
        {
            case OperatorKind.Nil:
                return StringTable5.Lookup(-844751866);

            case OperatorKind.Clear:
                return StringTable5.Lookup(-844726938);

            case OperatorKind.Solid:
                return StringTable5.Lookup(-844740309);

            case OperatorKind.HorzStripe:
                return StringTable5.Lookup(-845098799);

            case OperatorKind.VertStripe:
                return StringTable5.Lookup(-845098784);

            case OperatorKind.ReverseDiagStripe:
                return StringTable5.Lookup(-845098753);

            case OperatorKind.DiagStripe:
                return StringTable5.Lookup(-845098857);

            case OperatorKind.HorzCross:
                return StringTable5.Lookup(-845098842);

            case OperatorKind.DiagCross:
                return StringTable5.Lookup(-845098826);

            case OperatorKind.ThinHorzStripe:
                return StringTable5.Lookup(-845098682);

            case OperatorKind.ThinVertStripe:
                return StringTable5.Lookup(-845098671);

            case OperatorKind.ThinReverseDiagStripe:
                return StringTable5.Lookup(-845098644);

            case OperatorKind.ThinDiagStripe:
                return StringTable5.Lookup(-845098752);

            case OperatorKind.ThinHorzCross:
                return StringTable5.Lookup(-845098725);

            case OperatorKind.ThinDiagCross:
                return StringTable5.Lookup(-845098697);

            case OperatorKind.Pct5:
                return StringTable5.Lookup(-845098557);

            case OperatorKind.Pct10:
                return StringTable5.Lookup(-845098552);

            case OperatorKind.Pct12:
                return StringTable5.Lookup(-845098532);

            case OperatorKind.Pct15:
                return StringTable5.Lookup(-845098528);

            case OperatorKind.Pct20:
                return StringTable5.Lookup(-845098508);

            case OperatorKind.Pct25:
                return StringTable5.Lookup(-845098504);

            case OperatorKind.Pct30:
                return StringTable5.Lookup(-845098612);

            case OperatorKind.Pct35:
                return StringTable5.Lookup(-845098608);

            case OperatorKind.Pct37:
                return StringTable5.Lookup(-845098588);

            case OperatorKind.Pct40:
                return StringTable5.Lookup(-845098584);

            case OperatorKind.Pct45:
                return StringTable5.Lookup(-845098564);

            case OperatorKind.Pct50:
                return StringTable5.Lookup(-845098432);

            case OperatorKind.Pct55:
                return StringTable5.Lookup(-845098412);

            case OperatorKind.Pct60:
                return StringTable5.Lookup(-845098408);

            case OperatorKind.Pct62:
                return StringTable5.Lookup(-845098388);

            case OperatorKind.Pct65:
                return StringTable5.Lookup(-845098384);

            case OperatorKind.Pct70:
                return StringTable5.Lookup(-845098492);

            case OperatorKind.Pct75:
                return StringTable5.Lookup(-845098488);

            case OperatorKind.Pct80:
                return StringTable5.Lookup(-845098468);

            case OperatorKind.Pct85:
                return StringTable5.Lookup(-845098464);

            case OperatorKind.Pct87:
                return StringTable5.Lookup(-845098444);

            case OperatorKind.Pct90:
                return StringTable5.Lookup(-845098440);

            case OperatorKind.Pct95:
                return StringTable5.Lookup(-845098292);

            case OperatorKind.Unspecified:
                return null;

            default:
                break;
        }
        // Reached for any value that has no case above, including integers cast to the enum.
        throw new System.ArgumentException(StringTable5.Lookup(-845015779));
    }

    /// <summary>
    /// Returns the first kind whose name matches, so if two kinds shared a name the lower-numbered
    /// one would win. On failure or null input, value is Nil, which is also a valid result, so
    /// callers must check the return value.
    /// </summary>
    public static bool TryParse(string sideName, out OperatorKind value)
    {
        if (sideName != null)
        {
            // Steps through every integer from Nil to Pct95, so each of those must be a named case
            // in GetOperatorName; a gap would make that call throw instead of returning false.
            for (OperatorKind candidate = OperatorKind.Nil; candidate <= OperatorKind.Pct95; candidate++)
            {
                if (sideName == GetOperatorName(candidate))
                {
                    value = candidate;
                    return true;
                }
            }

            // Unspecified is matched by its own string here because GetOperatorName returns null
            // for it.
            if (sideName == StringTable5.Lookup(-844714411))
            {
                value = OperatorKind.Unspecified;
                return true;
            }
        }
        value = OperatorKind.Nil;
        return false;
    }

    public static bool TryParseIgnoreCase(string sideName, out OperatorKind value)
    {
        // ToLower uses the current culture, so the lowered input can differ between cultures for
        // some letters.
        string toLower = sideName != null ? sideName.ToLower() : null;
        if (toLower != null)
        {
            for (OperatorKind candidate = OperatorKind.Nil; candidate <= OperatorKind.Pct95; candidate++)
            {
                // Kinds without their own entry in GetLowerCaseName are compared with the
                // unchanged GetOperatorName string, so the lowered input matches only if that
                // string has no upper-case letters.
                if (toLower == GetLowerCaseName(candidate))
                {
                    value = candidate;
                    return true;
                }
            }

            // Uses the same Unspecified string as TryParse, without lowering it, so the lowered
            // input must equal it exactly as stored.
            if (toLower == StringTable5.Lookup(-844714411))
            {
                value = OperatorKind.Unspecified;
                return true;
            }
        }
        value = OperatorKind.Nil;
        return false;
    }

    /// <summary>
    /// Only the twelve stripe and cross kinds have separate strings. Every other kind, including
    /// Unspecified, goes through GetOperatorName and so also returns null for Unspecified and
    /// throws for unlisted values.
    /// </summary>
    private static string GetLowerCaseName(OperatorKind kind)
    {
        switch (kind)
        {
            case OperatorKind.HorzStripe:
                return StringTable5.Lookup(-845098288);

            case OperatorKind.VertStripe:
                return StringTable5.Lookup(-845098257);

            case OperatorKind.ReverseDiagStripe:
                return StringTable5.Lookup(-845098355);

            case OperatorKind.DiagStripe:
                return StringTable5.Lookup(-845098242);

            case OperatorKind.HorzCross:
                return StringTable5.Lookup(-845098331);

            case OperatorKind.DiagCross:
                return StringTable5.Lookup(-845098315);

            case OperatorKind.ThinHorzStripe:
                return StringTable5.Lookup(-845098171);

            case OperatorKind.ThinVertStripe:
                return StringTable5.Lookup(-845098160);

            case OperatorKind.ThinReverseDiagStripe:
                return StringTable5.Lookup(-845098234);

            case OperatorKind.ThinDiagStripe:
                return StringTable5.Lookup(-845098133);

            case OperatorKind.ThinHorzCross:
                return StringTable5.Lookup(-845098214);

            case OperatorKind.ThinDiagCross:
                return StringTable5.Lookup(-845098186);

            default:
                return GetOperatorName(kind);
        }
    }
}
