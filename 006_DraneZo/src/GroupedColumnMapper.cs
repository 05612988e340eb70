/*
 * Splits a token into sub-tokens and sorts them into three lists, one for each of three column
 * properties read from the parse context. The lists are returned in a dictionary keyed by
 * looked-up names. Which lists receive a sub-token depends on its token type, and for one type on
 * which property registries recognise its text. The same token object can land in several lists.
 * The key mapping is reversed: the primary list is stored under the last name in GetHeaderNames
 * and the tertiary list under the first.
 */
using System.Collections.Generic;

internal sealed class GroupedColumnMapper : ArgumentListBase
{
    public override string KeyName
    {
        get { return StringTable5.Lookup(-844737020); }
    }

    public override ValueKind3 Category
    {
        get { return ValueKind3.GroupedColumns; }
    }

    public override bool IsEnabled
    {
        get { return false; }
    }

    public override List<string> GetHeaderNames()
    {
        return new List<string>
        {
            StringTable5.Lookup(-844704080),
            StringTable5.Lookup(-844704139),
            StringTable5.Lookup(-844704470)
        };
    }

    public override List<string> GetEmptyNames
    {
        get { return new List<string>(); }
    }

    protected override Dictionary<string, IList<Token4>> GroupColumns(ParseContext context, Token4 token)
    {
        // The casts require the context to hold ColorKeywordBase values for the primary and
        // secondary properties and a CodecBase for the tertiary one; any other type throws
        // InvalidCastException.
        Registry2<CssValue> primaryRegistry = ((ColorKeywordBase)context.GetProperty(ValueKind3.ColumnPrimary)).GetRegistry();
        Registry2<CssValue> secondaryRegistry = ((ColorKeywordBase)context.GetProperty(ValueKind3.ColumnSecondary)).GetRegistry();
        Registry2<CssValue> tertiaryRegistry = ((CodecBase)context.GetProperty(ValueKind3.ColumnTertiary)).GetRegistry();
        List<Token4> primary = new List<Token4>();
        List<Token4> secondary = new List<Token4>();
        List<Token4> tertiary = new List<Token4>();

        foreach (Token4 item in ExpressionParser3.Split(token))
        {
            short tokenType = item.GetTokenType();
            // Token types not listed below fall through the switch and are added to no list.
            switch (tokenType)
            {
                case 12:
                case 51:
                    primary.Add(item);
                    secondary.Add(item);
                    tertiary.Add(item);
                    break;
                case 35:
                    // The text is lower-cased with the invariant culture before lookup, so
                    // matching ignores case. The token goes to every list whose registry finds it,
                    // which may be none.
                    string text = item.GetText().ToLowerInvariant();
                    if (primaryRegistry.Find(text) != null)
                    {
                        primary.Add(item);
                    }
                    if (secondaryRegistry.Find(text) != null)
                    {
                        secondary.Add(item);
                    }
                    if (tertiaryRegistry.Find(text) != null)
                    {
                        tertiary.Add(item);
                    }
                    break;
                case 27:
                case 50:
                    primary.Add(item);
                    break;
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                case 22:
                case 23:
                case 66:
                    tertiary.Add(item);
                    break;
            }
        }

        return new Dictionary<string, IList<Token4>>
        {
            { StringTable5.Lookup(-844704470), primary },
            { StringTable5.Lookup(-844704139), secondary },
            { StringTable5.Lookup(-844704080), tertiary }
        };
    }
}
