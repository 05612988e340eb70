/*
 * Splits raw query bytes into name/value pairs. It cuts the bytes at '&' and drops empty pieces.
 * In each piece it turns '+' into a space, then splits at the first '='. Both sides are
 * URL-decoded and read with the encoding from EncodingFactory. For example, "a=1&&b" gives
 * ("a","1") and ("b","").
 */
using System;
using System.Collections.Generic;

internal sealed class QueryStringParser
{
    internal List<Tuple<string, string>> ParseFields(List<byte> bytes)
        {
            List<byte> tmp;
            int i, j;
            var rawData = new List<List<byte>>();
            //split with '&'
            i = 0;
            // A trailing '&' adds no extra piece, because i then equals bytes.Count and the check
            // below skips it.
            for (j = 0; j < bytes.Count; ++j)
            {
                if (bytes[j] == '&')
                {
                    rawData.Add(bytes.GetRange(i, j - i));
                    i = j + 1;
                }
            }

            if (i < bytes.Count)
                rawData.Add(bytes.GetRange(i, bytes.Count - i));

            var result = new List<Tuple<string, string>>();
            i = rawData.Count;
            for (j = 0; j < i; ++j)
            {
                tmp = rawData[j];
                //skip empty strings
                if (tmp.Count == 0)
                    continue;

                int ch;
                //replace '+' to ' '
                ch = tmp.IndexOf((byte)'+');
                // '+' is replaced before URL decoding, so an encoded %2B still decodes to a
                // literal plus. GetRange gives each piece its own list, so the caller's bytes are
                // not changed.
                while (ch != -1)
                {
                    tmp[ch] = (byte)' ';
                    ch = tmp.IndexOf((byte)'+', ch + 1);
                }

                // Only the first '=' splits the piece, so "a=b=c" yields the value "b=c". A piece
                // with no '=' gets an empty value.
                ch = tmp.IndexOf((byte)'=');
                if (ch == -1)
                    result.Add(new Tuple<string, string>(DecodeBytes(tmp), string.Empty));
                else 
                    result.Add(
                        new Tuple<string, string>(DecodeBytes(tmp.GetRange(0, ch)), DecodeBytes(
                            tmp.GetRange(ch + 1, tmp.Count - ch - 1))));
            }

            return result;
        }

    private string DecodeBytes(List<byte> data)
        {
            return EncodingFactory.GetEncoding().GetString(ByteBuffer2.UrlDecode(data).ToArray());
        }

    internal List<Tuple<string, string>> ParseFields(string queryString)
    {
        return ParseFields(new List<byte>(EncodingFactory.GetEncoding().GetBytes(queryString)));
    }
}
