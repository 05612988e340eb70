/*
 * Maps stamp icons to their names from the string table and back. ToName returns a table entry for
 * each icon and throws NotSupportedException for any other value; ParseStampIcon narrows by length
 * and, for shared lengths, by first letter before an exact, case-sensitive comparison with the
 * same table entries. Each of the 14 icons uses the same key in both directions, so a name from
 * ToName parses back to its icon when it fits the length and letter cases, and anything unmatched
 * parses as Draft.
 */
using System;
using DraneZo.Annotations;

/// <summary>
/// Holds no state: both methods are static and read only the string table.
/// </summary>
internal sealed class StampIconMapper
{
    public static string ToName(StampIcon icon)
    {
        switch (icon)
        {
            case StampIcon.Draft:
                return StringTable5.Lookup(-844208929);
            case StampIcon.Approved:
                return StringTable5.Lookup(-844176029);
            case StampIcon.Experimental:
                return StringTable5.Lookup(-844176012);
            case StampIcon.NotApproved:
                return StringTable5.Lookup(-844176127);
            case StampIcon.AsIs:
                return StringTable5.Lookup(-844176097);
            case StampIcon.Expired:
                return StringTable5.Lookup(-844176092);
            case StampIcon.NotForPublicRelease:
                return StringTable5.Lookup(-844176074);
            case StampIcon.Confidential:
                return StringTable5.Lookup(-844175924);
            case StampIcon.Final:
                return StringTable5.Lookup(-844175911);
            case StampIcon.Sold:
                return StringTable5.Lookup(-844175891);
            case StampIcon.Departmental:
                return StringTable5.Lookup(-844175886);
            case StampIcon.ForComment:
                return StringTable5.Lookup(-844175985);
            case StampIcon.ForPublicRelease:
                return StringTable5.Lookup(-844175970);
            case StampIcon.TopSecret:
                return StringTable5.Lookup(-844175945);
            // Values outside the 14 named icons, such as a cast integer, throw instead of
            // returning a default.
            default:
                throw new NotSupportedException(StringTable5.Lookup(-844188936));
        }
    }

    /// <summary>
    /// Never throws: null, empty or unknown names all fall through to Draft, so callers cannot tell
    /// a real Draft from a failed parse.
    /// </summary>
    public static StampIcon ParseStampIcon(string name)
    {
        if (name != null)
        {
            // The length and first-letter switches act as a cheap filter; a name reaches a table
            // comparison only if it has the length and first letter of that case, so these cases
            // must stay in step with the table entries ToName uses.
            switch (name.Length)
            {
                case 4:
                    // Lengths 4, 5 and 12 are shared by more than one icon, so the first character
                    // picks which entry to compare.
                    switch (name[0])
                    {
                        case 'A':
                            // The == operator compares ordinally, so a difference in case or extra
                            // whitespace makes the match fail.
                            if (name == StringTable5.Lookup(-844176097))
                            {
                                return StampIcon.AsIs;
                            }
                            break;
                        case 'S':
                            if (name == StringTable5.Lookup(-844175891))
                            {
                                return StampIcon.Sold;
                            }
                            break;
                    }
                    break;
                case 5:
                    switch (name[0])
                    {
                        case 'D':
                            if (name == StringTable5.Lookup(-844208929))
                            {
                                return StampIcon.Draft;
                            }
                            break;
                        case 'F':
                            if (name == StringTable5.Lookup(-844175911))
                            {
                                return StampIcon.Final;
                            }
                            break;
                    }
                    break;
                case 7:
                    if (name == StringTable5.Lookup(-844176092))
                    {
                        return StampIcon.Expired;
                    }
                    break;
                case 8:
                    if (name == StringTable5.Lookup(-844176029))
                    {
                        return StampIcon.Approved;
                    }
                    break;
                case 9:
                    if (name == StringTable5.Lookup(-844175945))
                    {
                        return StampIcon.TopSecret;
                    }
                    break;
                case 10:
                    if (name == StringTable5.Lookup(-844175985))
                    {
                        return StampIcon.ForComment;
                    }
                    break;
                case 11:
                    if (name == StringTable5.Lookup(-844176127))
                    {
                        return StampIcon.NotApproved;
                    }
                    break;
                case 12:
                    switch (name[0])
                    {
                        case 'C':
                            if (name == StringTable5.Lookup(-844175924))
                            {
                                return StampIcon.Confidential;
                            }
                            break;
                        case 'D':
                            if (name == StringTable5.Lookup(-844175886))
                            {
                                return StampIcon.Departmental;
                            }
                            break;
                        case 'E':
                            if (name == StringTable5.Lookup(-844176012))
                            {
                                return StampIcon.Experimental;
                            }
                            break;
                    }
                    break;
                case 16:
                    if (name == StringTable5.Lookup(-844175970))
                    {
                        return StampIcon.ForPublicRelease;
                    }
                    break;
                case 19:
                    if (name == StringTable5.Lookup(-844176074))
                    {
                        return StampIcon.NotForPublicRelease;
                    }
                    break;
            }
        }
        // Fallback for every unmatched path, including a null name.
        return StampIcon.Draft;
    }
}
