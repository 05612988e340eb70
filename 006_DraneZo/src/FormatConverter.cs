/// <summary>
/// Converts CapStyle2 values to text and back, using the same four decoded strings in both
/// directions, so each formatted value parses back to the value it came from. FormatToText throws
/// ArgumentException for any value outside the four named cases. The parsers compare with exact
/// ordinal equality. When nothing matches, they set style to Butt and return false, so callers must
/// check the return value rather than the out value. The ignore-case parser lowercases the input
/// with the current culture before comparing. A null text throws there, while TryParseFormat simply
/// returns false.
/// </summary>
internal static class FormatConverter {
    public static string FormatToText(CapStyle2 style) {
        switch (style) {
        case CapStyle2.Butt:
            return StringDecoder2.GetString(1580699529);
        case CapStyle2.Round:
            return StringDecoder2.GetString(1580453923);
        case CapStyle2.Square:
            return StringDecoder2.GetString(1580454363);
        case CapStyle2.Triangle:
            return StringDecoder2.GetString(1580272608);
        }

        throw new System.ArgumentException(StringDecoder2.GetString(1580446610));
    }

    public static bool TryParseFormat(string text, out CapStyle2 style) {
        if (text == StringDecoder2.GetString(1580699529)) {
            style = CapStyle2.Butt;
            return true;
        } else if (text == StringDecoder2.GetString(1580453923)) {
            style = CapStyle2.Round;
            return true;
        } else if (text == StringDecoder2.GetString(1580454363)) {
            style = CapStyle2.Square;
            return true;
        } else if (text == StringDecoder2.GetString(1580272608)) {
            style = CapStyle2.Triangle;
            return true;
        }

        style = CapStyle2.Butt;
        return false;
    }

    public static bool TryParseFormatIgnoreCase(string text, out CapStyle2 style) {
        string lower = text.ToLower();
        if (lower == StringDecoder2.GetString(1580699529)) {
            style = CapStyle2.Butt;
            return true;
        } else if (lower == StringDecoder2.GetString(1580453923)) {
            style = CapStyle2.Round;
            return true;
        } else if (lower == StringDecoder2.GetString(1580454363)) {
            style = CapStyle2.Square;
            return true;
        } else if (lower == StringDecoder2.GetString(1580272608)) {
            style = CapStyle2.Triangle;
            return true;
        }

        style = CapStyle2.Butt;
        return false;
    }
}
