/*
 * Builds a table from 16-bit character codes to Unicode strings out of bfchar and bfrange tokens,
 * then uses it to rewrite hex-encoded text. The main constructor either scans a raw buffer,
 * decoding its stream through a named filter when one is found, or reads tokens from the data
 * directly. Every token goes through ProcessToken, which sends bfrange data to ParseRanges and
 * bfchar data to ParseChars. FindBounds then records the lowest and highest mapped code, which
 * DecodeText uses as a quick range test before the dictionary lookup.
 */
using System;
using System.Collections.Generic;
using System.Text;

[Serializable]
sealed class ToUnicodeCMap
{
    /// <summary>
    /// Both bounds are overwritten by FindBounds or the copy constructor; on an empty map
    /// FindBounds leaves lowest at 65535 and highest at 0, so every code fails the range test.
    /// </summary>
    private ushort lowestCid;

    private Dictionary<ushort, string> map = new();
    private ushort highestCid = ushort.MaxValue;

    public ToUnicodeCMap(byte[] data, bool isTokenStream)
    {
        if (!isTokenStream)
        {
            ParseCMap(data);
        }
        else
        {
            foreach (PayloadHolder token in new TokenReader(data)) ProcessToken(token);
        }

        // Bounds are computed only after all tokens are parsed, since both ParseChars and AddRange
        // can add keys below or above the current extremes.
        FindBounds(map, ref lowestCid, ref highestCid);
    }

    /// <summary>
    /// Copies the bounds and every entry into this object's own dictionary, so adding to one map
    /// later leaves the other unchanged.
    /// </summary>
    public ToUnicodeCMap(ToUnicodeCMap font)
    {
        lowestCid = font.lowestCid;
        highestCid = font.highestCid;
        foreach (KeyValuePair<ushort, string> item in font.map) map.Add(item.Key, item.Value);
    }

    /// <summary>
    /// sb is expected to hold hex digits, and each pair becomes one char through HexConverter.djct;
    /// because of the ref, the caller's variable ends up pointing at a new builder.
    /// </summary>
    public void DecodeText(ref System.Text.StringBuilder sb)
    {
        // An odd digit count gets a trailing '0' so the last digit still forms a full pair, e.g.
        // "414" becomes "4140", which yields two chars.
        if (sb.Length % 2 == 1)
        {
            sb.Append('0');
        }

        System.Text.StringBuilder sb2 = new System.Text.StringBuilder(sb.Length / 2);
        for (int i = 0; i < sb.Length; i += 2)
        {
            sb2.Append(HexConverter.djct((byte)sb[i], (byte)sb[i + 1]));
        }

        // A mapped value can hold several chars. Later iterations skip the inserted chars.
        for (int i = 0; i < sb2.Length; i++)
        {
            // If a code maps to "fi", the single char is replaced by 'f' and 'i' and i moves
            // forward by 1, so the loop resumes after 'i' and never remaps output; an empty value
            // moves i back by one, so the following char, now at i, is still checked.
            if (sb2[i] >= lowestCid && sb2[i] <= highestCid && map.TryGetValue((ushort)sb2[i], out var value))
            {
                sb2.Remove(i, 1);
                sb2.Insert(i, value);
                i += value.Length - 1;
            }
        }

        sb = sb2;
    }

    private void ParseCMap(byte[] buffer)
    {
        TokenReader reader = null;
        ByteScanner scanner = new ByteScanner(buffer, (Dictionary<bhl, lqu<long>>)null);
        // The filter name is searched for only between offset 0 and the start of the stream
        // content, so a filter that appears after the content is not found.
        long start = scanner.cvny(0, buffer.Length, ScanKind.Stream);
        int filterPos = scanner.cvny(0, (int)start, ScanKind.Filter);
        if (filterPos != -1)
        {
            filterPos += Offsets.amtx;
            string filterName = ByteHelper.bfqg(buffer, filterPos);
            start += Offsets.amtr;
            long end = scanner.cvny((int)start, buffer.Length, ScanKind.EndStream);

            // Line feeds (10) and carriage returns (13) after the content start are skipped, and
            // the same bytes are then trimmed back from just before the end marker.
            while (start < buffer.Length && (scanner[start] == 10 || scanner[start] == 13))
            {
                start++;
            }

            end--;
            while (end > start && end < buffer.Length && (scanner[end] == 10 || scanner[end] == 13))
            {
                end--;
            }

            byte[] content = scanner.bxsz(start, end + 1);
            // The decoder takes a queue of filter entries; only one is queued here, with the found
            // name and no properties.
            Queue<ConfigEntry> queue = new Queue<ConfigEntry>();
            ConfigEntry item = new ConfigEntry
            {
                Key = filterName,
                Properties = null
            };
            queue.Enqueue(item);
            reader = new TokenReader(StreamFilter.gzaf(content, queue));
        }
        else
        {
            reader = new TokenReader(buffer);
        }

        foreach (PayloadHolder token in reader) ProcessToken(token);
    }

    private void ProcessToken(PayloadHolder token)
    {
        // Token kinds other than bfrange and bfchar fall through and are ignored.
        switch (token.djre)
        {
            case TokenKind.BfRange:
                ParseRanges(token.Data);
                break;
            case TokenKind.BfChar:
                ParseChars(token.Data);
                break;
        }
    }

    /// <summary>
    /// Reads entries shaped as &lt;first&gt; &lt;last&gt; followed by either &lt;target&gt; or an
    /// array [&lt;s1&gt; &lt;s2&gt; ...]; 60, 62, 91 and 93 are the ASCII codes for '&lt;', '&gt;',
    /// '[' and ']'.
    /// </summary>
    private void ParseRanges(byte[] stack)
    {
        for (int i = 0; i < stack.Length; i++)
        {
            if (stack[i] != 60)
            {
                continue;
            }

            // At least four bytes must follow '<' before a code is read; a shorter tail ends
            // parsing and keeps all entries added so far.
            if (i + 4 >= stack.Length)
            {
                break;
            }

            int first = ByteHelper.bfqi(stack, i + 1);
            i += 3;
            do
            {
                i++;
            }
            while (i < stack.Length && stack[i] != 60);

            if (i + 4 >= stack.Length)
            {
                break;
            }

            int last = ByteHelper.bfqi(stack, i + 1);
            i += 3;
            int current;
            // Scans forward to whatever opens the destination, either '<' or '['; running off the
            // end returns without adding this range.
            do
            {
                if (++i >= stack.Length)
                {
                    return;
                }

                current = stack[i];
            }
            while (current != 60 && current != 91);

            if (stack[i] == 60)
            {
                if (i + 4 >= stack.Length)
                {
                    break;
                }

                int unicodeChar = ByteHelper.bfqi(stack, i + 1);
                // Skipping five bytes moves past a four-digit target and its closing '>'; the for
                // loop's increment then continues the search.
                i += 5;
                AddRange(first, last, unicodeChar);
            }
            else
            {
                if (stack[i] != 91)
                {
                    continue;
                }

                List<string> list = new List<string>();
                for (i++; i < stack.Length && stack[i] != 93; i++)
                {
                    if (stack[i] != 60)
                    {
                        continue;
                    }

                    List<byte> bytes = new List<byte>(4);
                    i++;

                    // Each pair of hex digits becomes one byte, e.g. 0066 0069 gives 00 66 00 69,
                    // which big-endian UTF-16 decodes to "fi".
                    while (i + 1 < stack.Length && stack[i] != 62)
                    {
                        var value = (byte)ByteHelper.bfqj((char)stack[i]);
                        value <<= 4;
                        value += (byte)ByteHelper.bfqj((char)stack[i + 1]);
                        bytes.Add(value);
                        i += 2;
                    }

                    list.Add(Encoding.BigEndianUnicode.GetString(bytes.ToArray()));
                }

                AddRange(first, last, list.ToArray());
            }
        }
    }


    /// <summary>
    /// Reads pairs &lt;code&gt; &lt;target&gt;; the target may hold several UTF-16 units, and a
    /// later entry for the same code replaces an earlier one.
    /// </summary>
    private void ParseChars(byte[] stack)
    {
        for (int j = 0; j < stack.Length; j++)
        {
            if (stack[j] != 60)
            {
                continue;
            }

            if (j + 4 >= stack.Length)
            {
                break;
            }

            int code = ByteHelper.bfqi(stack, j + 1);
            j += 3;
            int current;
            do
            {
                if (++j >= stack.Length)
                {
                    return;
                }

                current = stack[j];
            }
            while (current != 60);

            List<byte> list = new List<byte>(4);
            j++;
            while (j + 1 < stack.Length && stack[j] != 62)
            {
                var value = (byte)ByteHelper.bfqj((char)stack[j]);
                value <<= 4;
                value += (byte)ByteHelper.bfqj((char)stack[j + 1]);
                list.Add(value);
                j += 2;
            }

            string text = Encoding.BigEndianUnicode.GetString(list.ToArray());
            // The code is truncated to 16 bits, so a value above 0xFFFF lands on a lower key.
            map[(ushort)code] = text;
        }
    }

    /// <summary>
    /// Assigns array items to successive codes and stops when either runs out, e.g. first 0x10,
    /// last 0x12 with ["a","b"] maps 0x10 to "a" and 0x11 to "b" and leaves 0x12 unmapped.
    /// </summary>
    private void AddRange(int firstInRange, int lastInRange, string[] value)
    {
        int index = 0;
        while (firstInRange <= lastInRange && index < value.Length)
        {
            Dictionary<ushort, string> dictionary = map;
            ushort key = (ushort)firstInRange;
            var text = value[index];
            dictionary[key] = text;
            firstInRange = checked(firstInRange + 1);
            index = checked(index + 1);
        }
    }

    /// <summary>
    /// Maps each code in the range to a single char that increases in step, e.g. first 0x20, last
    /// 0x22, target 0x41 gives "A", "B" and "C"; the target is cut to 16 bits, so it can never
    /// produce a surrogate pair.
    /// </summary>
    private void AddRange(int firstInRange, int lastInRange, int unicodeChar)
    {
        char key = default;
        int index = 0;
        while (firstInRange <= lastInRange)
        {
            Dictionary<ushort, string> dictionary = map;
            var code = (ushort)firstInRange;
            var value = (ushort)unicodeChar;
            key = (char)value;
            dictionary[code] = key.ToString();
            firstInRange = checked(firstInRange + 1);
            index = checked(index + 1);
            unicodeChar = checked(unicodeChar + 1);
        }
    }

    /// <summary>
    /// A single pass keeps the minimum and maximum key; both start at the opposite extremes so that
    /// the first key sets them.
    /// </summary>
    private void FindBounds(Dictionary<ushort, string> dictionary, ref ushort lowestCID, ref ushort highestCID)
    {
        lowestCID = ushort.MaxValue;
        highestCID = 0;
        var array = new ushort[dictionary.Count];
        dictionary.Keys.CopyTo(array, 0);
        ushort key = 0;
        for (int i = 0; i < dictionary.Count; i++)
        {
            key = array[i];
            if (key > highestCID)
            {
                highestCID = key;
            }

            if (key < lowestCID)
            {
                lowestCID = key;
            }
        }
    }
}
