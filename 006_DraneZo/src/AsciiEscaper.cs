/*
 * Copies characters below 127 unchanged. Each '=' and each character from 127 up is turned into
 * its UTF-8 bytes, and every byte is written through a decoded format string. The text is built in
 * a pooled StringBuilder that goes back to the pool after ToString.
 */
using System.Text;

internal static class AsciiEscaper
{
    public static string EscapeNonAscii(string src)
    {
        var strBuilder = StringBuilderPool.Rent();

        foreach (char c in src.ToCharArray())
        {
            if (c == '=')
            {
                strBuilder.Append(string.Format(StringDecoder2.GetString(1580261811), (byte)c));
            }
            else if (c < 127)
            {
                strBuilder.Append(c);
            }
            else
            {
                foreach (byte t in EncodingLookup.Utf8NoBomEncoding().GetBytes(new[] { c }))
                {
                    strBuilder.Append(string.Format(StringDecoder2.GetString(1580261811), t));
                }
            }
        }

        string str2 = strBuilder.ToString();

        StringBuilderPool.Return(strBuilder);
        return str2;
    }
}
