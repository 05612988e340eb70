/*
 * Converts between BorderSide values and short text names. ToName maps each of the nine sides to a
 * decoded name. TryParse maps a name back by checking its length first, then its first letter, and
 * only then comparing whole strings. The multi-letter names TryParse accepts come from the same
 * decoded string ids that ToName uses for TopLeft, TopRight, BottomLeft, BottomRight and Center,
 * so those names round-trip, while single letters are matched against literal characters.
 * TryParseIgnoreCase lowercases the input and reuses TryParse.
 */
using System;

internal static class BorderSideConverter
{
    public static string ToName(BorderSide side)
    {
        switch (side)
        {
            case BorderSide.TopLeft:
                return StringDecoder2.GetString(1580630874);
            case BorderSide.Top:
                return StringDecoder2.GetString(1580719090);
            case BorderSide.TopRight:
                return StringDecoder2.GetString(1580663290);
            case BorderSide.Left:
                return StringDecoder2.GetString(1580665441);
            case BorderSide.Center:
                return StringDecoder2.GetString(1580272474);
            case BorderSide.Right:
                return StringDecoder2.GetString(1580717644);
            case BorderSide.BottomLeft:
                return StringDecoder2.GetString(1580272492);
            case BorderSide.Bottom:
                return StringDecoder2.GetString(1580711592);
            case BorderSide.BottomRight:
                return StringDecoder2.GetString(1580726288);
            // Any value outside the nine named members, such as a cast integer, throws instead of
            // yielding a name.
            default:
                throw new ArgumentException(StringDecoder2.GetString(1580446610));
        }
    }

    public static bool TryParse(string name, out BorderSide side)
    {
        // A null name skips every branch and falls through to the failure result at the end.
        if (name != null)
        {
            switch (name.Length)
            {
                // One-letter names are matched as literal lowercase characters, so upper-case
                // letters fail here; only the four edges have a one-letter form.
                case 1:
                    switch (name[0])
                    {
                        case 't':
                            side = BorderSide.Top;
                            return true;
                        case 'l':
                            side = BorderSide.Left;
                            return true;
                        case 'r':
                            side = BorderSide.Right;
                            return true;
                        case 'b':
                            side = BorderSide.Bottom;
                            return true;
                    }
                    break;
                case 2:
                    // The first letter decides which two decoded names get a full string
                    // comparison; a two-letter name starting with any other letter fails.
                    if (name[0] == 't')
                    {
                        if (name == StringDecoder2.GetString(1580630874))
                        {
                            side = BorderSide.TopLeft;
                            return true;
                        }
                        if (name == StringDecoder2.GetString(1580663290))
                        {
                            side = BorderSide.TopRight;
                            return true;
                        }
                    }
                    else if (name[0] == 'b')
                    {
                        if (name == StringDecoder2.GetString(1580272492))
                        {
                            side = BorderSide.BottomLeft;
                            return true;
                        }
                        if (name == StringDecoder2.GetString(1580726288))
                        {
                            side = BorderSide.BottomRight;
                            return true;
                        }
                    }
                    break;
                case 3:
                    if (name == StringDecoder2.GetString(1580272474))
                    {
                        side = BorderSide.Center;
                        return true;
                    }
                    break;
            }
        }
        // On failure the out value is still set, to TopLeft, so callers must check the returned
        // bool rather than the side to detect a miss.
        side = BorderSide.TopLeft;
        return false;
    }

    public static bool TryParseIgnoreCase(string name, out BorderSide side)
    {
        // Lowercasing lets upper-case single letters reach the literal character cases in
        // TryParse; a null name throws here because ToLower is called on it, rather than returning
        // false.
        return TryParse(name.ToLower(), out side);
    }
}
