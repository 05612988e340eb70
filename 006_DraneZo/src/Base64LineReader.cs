/*
 * Encodes a byte range to Base64 once, in the constructor, and then hands the text out in
 * successive 76-character chunks. ToLineWrappedBase64 drains a reader over a whole array, joining
 * the chunks with a separator in a pooled StringBuilder, and returns the builder to the pool once
 * the text has been copied out.
 */
using System;
using System.Text;

internal sealed class Base64LineReader
{
    private readonly string base64;

    private int position;

    public Base64LineReader(byte[] inArr, int offset, int length)
    {
        base64 = Convert.ToBase64String(inArr, offset, length);
    }

    public string NextChunk()
    {
        // The last chunk may be shorter. For example, 100 characters give a chunk of 76 and then
        // one of 24.
        int length = Math.Min(76, base64.Length - position);
        string result = base64.Substring(position, length);
        position += length;
        return result;
    }

    internal bool AtEnd()
    {
        return position >= base64.Length;
    }

    public static string ToLineWrappedBase64(byte[] data, string separator)
    {
        Base64LineReader reader = new Base64LineReader(data, 0, data.Length);
        StringBuilder stringBuilder = StringBuilderPool.Rent();
        // On empty input the single chunk is empty and AtEnd is true at once, so the result is an
        // empty string with no separator.
        while (true)
        {
            stringBuilder.Append(reader.NextChunk());
            if (!reader.AtEnd())
            {
                stringBuilder.Append(separator);
                continue;
            }
            break;
        }
        string result = stringBuilder.ToString();
        StringBuilderPool.Return(stringBuilder);
        return result;
    }
}
