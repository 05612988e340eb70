/*
 * Percent-encoding helpers for URI text: EscapeChar writes a code point as its UTF-8 bytes, each
 * as '%' plus DataHelpers.ByteToHexChars, but only when the given predicate accepts it, and
 * PercentDecode turns valid triplets in a byte list back into bytes. The filters nest: AllFilter
 * accepts every code point, ReservedFilter everything DelimiterFilter does plus ten more,
 * DelimiterFilter everything ExtendedFilter does plus nine more.
 */
using System;using System.Collections.Generic;using System.Text;




internal static class UriEscaper
{
    internal delegate bool CharPredicate(int codePoint);

    internal static readonly UriEscaper.CharPredicate ExtendedFilter = new UriEscaper.CharPredicate(UriEscaper.IsExtendedChar);

    internal static readonly UriEscaper.CharPredicate DelimiterFilter = new UriEscaper.CharPredicate(UriEscaper.IsDelimiter);

    internal static readonly UriEscaper.CharPredicate ReservedFilter = new UriEscaper.CharPredicate(UriEscaper.IsReserved);

    internal static readonly UriEscaper.CharPredicate AllFilter = new UriEscaper.CharPredicate(AcceptAll);

    internal static string PercentEncodeByte(byte value)
    {
        // The string is taken before the builder goes back to StringBuilderPool, so the pooled
        // instance can be reused.
        StringBuilder stringBuilder = StringBuilderPool.Rent();
        stringBuilder.Append('%');
        stringBuilder.Append(DataHelpers.ByteToHexChars(value));
        string result = stringBuilder.ToString();
        StringBuilderPool.Return(stringBuilder);
        return result;
    }

    internal static List<byte> PercentDecode(List<byte> buffer)
    {
        List<byte> list = new List<byte>();
        int i = 0;
        while (i < buffer.Count)
        {
            // 37 is '%'; other bytes are copied unchanged.
            if (buffer[i] != 37)
            {
                list.Add(buffer[i]);
            }
            else if (i + 2 >= buffer.Count || !CharClass.hakp(buffer[i + 1]) || !CharClass.hakp(buffer[i + 2]))
            {
                // A '%' too near the end, or not followed by two bytes that pass CharClass.hakp,
                // is kept literally.
                list.Add(buffer[i]);
            }
            else
            {
                char[] chars = EncodingLookup.Utf8NoBomEncoding().GetChars(new byte[2]
                {
                    buffer[i + 1],
                    buffer[i + 2]
                });
                // The value is hakx of the first char times 16 plus hakx of the second; with the
                // i++ below, i += 2 moves past all three bytes.
                byte item = (byte)(CharClass.hakx(chars[0]) * 16 + CharClass.hakx(chars[1]));
                list.Add(item);
                i += 2;
            }
            i++;
        }
        return list;
    }

    internal static string EscapeChar(int codePoint, UriEscaper.CharPredicate checkFunc)
    {
        // Rejected code points come back as plain text; e.g. 233 is above 126, so ExtendedFilter
        // accepts it and its two UTF-8 bytes become two triplets.
        if (!checkFunc.Invoke(codePoint))
        {
            return char.ConvertFromUtf32(codePoint);
        }
        byte[] bytes = EncodingLookup.Utf8NoBomEncoding().GetBytes(char.ConvertFromUtf32(codePoint));
        StringBuilder stringBuilder = StringBuilderPool.Rent();
        foreach (byte b in bytes)
        {
            stringBuilder.Append(PercentEncodeByte(b));
        }
        string result = stringBuilder.ToString();
        StringBuilderPool.Return(stringBuilder);
        return result;
    }

    internal static bool AcceptAll(int codePoint)
    {
        return true;
    }

    internal static bool IsExtendedChar(int codePoint)
    {
        if (CharClass.hakt(codePoint))
        {
            return true;
        }
        // Code points 127 and above count even when CharClass.hakt rejects them.
        return codePoint > 126;
    }

    internal static bool IsDelimiter(int codePoint)
    {
        if (IsExtendedChar(codePoint))
        {
            return true;
        }
        switch (codePoint)
        {
            case 32:
            case 34:
            case 35:
            case 60:
            case 62:
            case 63:
            case 96:
            case 123:
            case 125:
                return true;
        }
        return false;
    }

    internal static bool IsReserved(int codePoint)
    {
        if (IsDelimiter(codePoint))
        {
            return true;
        }
        switch (codePoint)
        {
            case 47:
            case 58:
            case 59:
            case 61:
            case 64:
            case 91:
            case 92:
            case 93:
            case 94:
            case 124:
                return true;
        }
        return false;
    }
}
