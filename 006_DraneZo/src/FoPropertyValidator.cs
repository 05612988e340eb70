/// <summary>
/// Maps a pair of property ids to a fixed InternedKey. The id of value picks the case, then a picks
/// the result, and each key is built from a constant and a decoded string. PR_EXTENT answers only
/// when the raw a equals 266. PR_FLOW_MAP_REFERENCE, PR_PAGE_BREAK_AFTER and PR_SCRIPT each answer
/// for linefeed treatment, white-space treatment, wrap option and white-space collapse.
/// PR_SHOW_DESTINATION answers only for linefeed treatment and wrap option. Several pairs share a
/// key: PR_PAGE_BREAK_AFTER gives key 108 for both linefeed and white-space treatment. Any other
/// pair, including a listed id with an unlisted a, returns null.
/// </summary>
internal sealed class FoPropertyValidator : IShapeTransformer
{
    public Value2 ResolveNode(int a, Value2 value, ResolverNode node, ParseContext context)
    {
        PropertyId num = (PropertyId)value.GetId();
        switch (num)
        {
        case PropertyId.PR_EXTENT:
            if (a == 266)
            {
                return InternedKey.Create(93, StringDecoder2.DecodeString(1579519953));
            }
            break;
        case PropertyId.PR_FLOW_MAP_REFERENCE:
            switch ((PropertyId)a)
            {
            case PropertyId.PR_LINEFEED_TREATMENT:
                return InternedKey.Create(147, StringDecoder2.DecodeString(1579519184));
            case PropertyId.PR_WHITE_SPACE_TREATMENT:
                return InternedKey.Create(63, StringDecoder2.DecodeString(1579519773));
            case PropertyId.PR_WRAP_OPTION:
                return InternedKey.Create(161, StringDecoder2.DecodeString(1579519950));
            case PropertyId.PR_WHITE_SPACE_COLLAPSE:
                return InternedKey.Create(149, StringDecoder2.DecodeString(1580395331));
            }
            break;
        case PropertyId.PR_PAGE_BREAK_AFTER:
            switch ((PropertyId)a)
            {
            case PropertyId.PR_LINEFEED_TREATMENT:
                return InternedKey.Create(108, StringDecoder2.DecodeString(1579519171));
            case PropertyId.PR_WHITE_SPACE_TREATMENT:
                return InternedKey.Create(108, StringDecoder2.DecodeString(1579519171));
            case PropertyId.PR_WRAP_OPTION:
                return InternedKey.Create(93, StringDecoder2.DecodeString(1579519953));
            case PropertyId.PR_WHITE_SPACE_COLLAPSE:
                return InternedKey.Create(48, StringDecoder2.DecodeString(1580396099));
            }
            break;
        case PropertyId.PR_SHOW_DESTINATION:
            switch ((PropertyId)a)
            {
            case PropertyId.PR_LINEFEED_TREATMENT:
                return InternedKey.Create(108, StringDecoder2.DecodeString(1579519171));
            case PropertyId.PR_WRAP_OPTION:
                return InternedKey.Create(161, StringDecoder2.DecodeString(1579519950));
            }
            break;
        case PropertyId.PR_SCRIPT:
            switch ((PropertyId)a)
            {
            case PropertyId.PR_LINEFEED_TREATMENT:
                return InternedKey.Create(108, StringDecoder2.DecodeString(1579519171));
            case PropertyId.PR_WHITE_SPACE_TREATMENT:
                return InternedKey.Create(108, StringDecoder2.DecodeString(1579519171));
            case PropertyId.PR_WRAP_OPTION:
                return InternedKey.Create(161, StringDecoder2.DecodeString(1579519950));
            case PropertyId.PR_WHITE_SPACE_COLLAPSE:
                return InternedKey.Create(48, StringDecoder2.DecodeString(1580396099));
            }
            break;
        }
        return null;
    }
}
