/*
 * Splits URL query bytes on '&' and drops empty segments. In each segment it turns '+' bytes into
 * spaces, splits at the first '=', then percent-decodes and reads each part as UTF-8. For example,
 * "a=1&&b+c=d=e" gives ("a","1") and ("b c","d=e"). The string overload first encodes the query as
 * UTF-8 bytes.
 */
using System;

using System.Collections.Generic;

using System.Linq;

using System.Text;

internal sealed class QueryStringParser
{
    /// <summary>
    ///     Parse a URL query into a collection of key/value pairs.
    /// </summary>
    /// <param name="bytes">URL query bytes.</param>
    /// <returns>Collection of key/value pair strings.</returns>
    internal List<Tuple<string, string>> ParsePairs(List<byte> bytes)
    {
        List<byte> item;
        int start, i;

        // Split byte array using delimiter.
        var buffers = new List<List<byte>>();
        start = 0;

        int j, plusIndex, equalsIndex;
        int count = bytes.Count;
        for (i = 0; i < count; i++)
        {
            if (bytes[i] == '&')
            {
                buffers.Add(bytes.GetRange(start, i - start));
                start = i + 1;
            }
        }
        // A trailing segment is added only if bytes remain, so "a&" yields just "a".
        if (start < bytes.Count)
        {
            buffers.Add(bytes.GetRange(start, bytes.Count - start));
        }
        var ret = new List<Tuple<string, string>>();
        count = buffers.Count;
        for (j = 0; j < count; j++)
        {
            item = buffers[j];
            if (item.Count == 0)
            {
                continue;
            }

            // The '+' replacement runs on raw bytes before Decode. Because GetRange copies, the
            // caller's list is unchanged.
            plusIndex = item.IndexOf((byte)'+');
            while (plusIndex != -1)
            {
                item[plusIndex] = (byte)' ';
                plusIndex = item.IndexOf((byte)'+', plusIndex + 1);
            }

            equalsIndex = item.IndexOf((byte)'=');
            // A segment with no '=' becomes a key with an empty value, so "k" gives ("k","").
            ret.Add(equalsIndex == -1 ? new Tuple<string, string>(Decode(item), string.Empty) : new Tuple<string, string>(Decode(item.GetRange(0, equalsIndex)), Decode(item.GetRange(equalsIndex + 1, item.Count - equalsIndex - 1))));
        }
        return ret;
    }

    private string Decode(List<byte> bytes)
    {
        var encoding = EncodingLookup.Utf8NoBomEncoding();

        var ret = encoding.GetString(UriEscaper.PercentDecode(bytes).ToArray());

        return ret;
    }

    internal List<Tuple<string, string>> ParsePairs(string query)
    {
        var encoding = EncodingLookup.Utf8NoBomEncoding();

        var ret = ParsePairs(new List<byte>(encoding.GetBytes(query)));

        return ret;
    }
}
