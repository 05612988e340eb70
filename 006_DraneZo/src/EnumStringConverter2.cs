/// <summary>
/// Maps the four emv.emw values to and from decoded string names. ToName returns null for
/// Unspecified and throws ArgumentException for any value not listed. Both parsers accept a
/// separate decoded name for Unspecified, so Unspecified does not round-trip through ToName.
/// TryParseExact uses ordinal string equality. TryParseIgnoreCase lower-cases the input with
/// invariant rules first, so it can match only a name that is itself lower-case, and it throws on
/// null input. When nothing matches, both parsers return false and set the out value to Standard,
/// which callers must not read as a match.
/// </summary>
internal static class EnumStringConverter2
{
    public static string ToName(emv.emw typenum)
    {
        switch (typenum)
        {
        default:
            throw new System.ArgumentException(StringDecoder2.GetString(1580446610));
        case emv.emw.Standard:
            return StringDecoder2.GetString(1580457781);
        case emv.emw.Compact:
            return StringDecoder2.GetString(1580301719);
        case emv.emw.Extended:
            return StringDecoder2.GetString(1580708682);
        case emv.emw.Unspecified:
            return null;
        }
    }

    public static bool TryParseExact(string stemplateType, out emv.emw typenum)
    {
        if (stemplateType == StringDecoder2.GetString(1580457781))
        {
            typenum = emv.emw.Standard;
            return true;
        }
        if (stemplateType == StringDecoder2.GetString(1580301719))
        {
            typenum = emv.emw.Compact;
            return true;
        }
        if (stemplateType == StringDecoder2.GetString(1580708682))
        {
            typenum = emv.emw.Extended;
            return true;
        }
        if (stemplateType == StringDecoder2.GetString(1580666726))
        {
            typenum = emv.emw.Unspecified;
            return true;
        }
        typenum = emv.emw.Standard;
        return false;
    }

    public static bool TryParseIgnoreCase(string stemplateType, out emv.emw typenum)
    {
        string lowered = stemplateType.ToLowerInvariant();
        if (lowered == StringDecoder2.GetString(1580457781))
        {
            typenum = emv.emw.Standard;
        }
        else if (lowered == StringDecoder2.GetString(1580301719))
        {
            typenum = emv.emw.Compact;
        }
        else if (lowered == StringDecoder2.GetString(1580708682))
        {
            typenum = emv.emw.Extended;
        }
        else if (lowered == StringDecoder2.GetString(1580666726))
        {
            typenum = emv.emw.Unspecified;
        }
        else
        {
            typenum = emv.emw.Standard;
            return false;
        }
        return true;
    }
}
