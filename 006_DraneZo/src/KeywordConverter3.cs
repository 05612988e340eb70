/*
 * Converts each of the three EndPoint values to a decoded keyword and back. ToKeyword throws
 * ArgumentException for any other value, such as an integer cast to EndPoint.
 */
using System;
using System.Text;

static class KeywordConverter3
{
    public static String ToKeyword(EndPoint point)
    {
        switch (point)
        {
            case EndPoint.Start:
                return StringDecoder2.GetString(1580274097);
            case EndPoint.Middle:
                return StringDecoder2.GetString(1580454560);
            case EndPoint.End:
                return StringDecoder2.GetString(1580454572);
        }
        throw new ArgumentException(StringDecoder2.GetString(1580446610));
    }

    /// <summary>
    /// The comparison is exact and case-sensitive. On failure the method returns false but still
    /// sets point to Start, so callers must test the result.
    /// </summary>
    public static bool TryParseKeyword(String text, out EndPoint point)
    {
        if (text == StringDecoder2.GetString(1580274097))
        {
            point = EndPoint.Start;
            return true;
        }
        if (text == StringDecoder2.GetString(1580454560))
        {
            point = EndPoint.Middle;
            return true;
        }
        if (text == StringDecoder2.GetString(1580454572))
        {
            point = EndPoint.End;
            return true;
        }
        point = EndPoint.Start;
        return false;
    }


    /// <summary>
    /// ToLower is called on the text, so it must not be null. Only keywords equal to the
    /// lower-cased input can match, and a failure also reports Start.
    /// </summary>
    public static bool TryParseKeywordIgnoreCase(String text, out EndPoint point)
    {
        string lowerText = text.ToLower();
        if (lowerText == StringDecoder2.GetString(1580274097))
        {
            point = EndPoint.Start;
            return true;
        }
        if (lowerText == StringDecoder2.GetString(1580454560))
        {
            point = EndPoint.Middle;
            return true;
        }
        if (lowerText == StringDecoder2.GetString(1580454572))
        {
            point = EndPoint.End;
            return true;
        }
        point = EndPoint.Start;
        return false;
    }
}
