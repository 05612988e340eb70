/*
 * Builds a table from 16-bit codes to replacement strings and applies it to text. The constructor
 * either parses a whole stream, where it finds the Filter name, decodes the bytes between the
 * stream keywords and splits them into chunks, or splits the given content directly. Range and
 * char chunks are scanned for hex tokens in angle brackets that fill codeMap. ComputeBounds then
 * records the smallest and largest key so ReplaceCodes can skip codes outside them before any
 * dictionary lookup.
 */
using System;
using System.Collections.Generic;
using System.Text;

[Serializable]
internal sealed class ToUnicodeMap
{
    private ushort minCode;

    private Dictionary<ushort, string> codeMap = new Dictionary<ushort, string>();

    private ushort maxCode = 65535;

    public ToUnicodeMap(byte[] data, bool isContent)
    {
        if (!isContent) {
            ParseStream(data);
        } else {
            foreach (PendingWrite chunk in new ChunkEnumerator(data)) {
                ProcessChunk(chunk);
            }
        }
        // An empty map leaves minCode at 65535 and maxCode at 0, so ReplaceCodes then maps
        // nothing.
        ComputeBounds(codeMap, ref minCode, ref maxCode);
    }

    /// <summary>
    /// Copies the bounds and entries into this instance's own dictionary, so later changes to
    /// either map do not affect the other.
    /// </summary>
    public ToUnicodeMap(ToUnicodeMap other)
    {
        minCode = other.minCode;
        maxCode = other.maxCode;
        foreach (KeyValuePair<ushort, string> entry in other.codeMap) {
            codeMap.Add(entry.Key, entry.Value);
        }
    }

    public void ReplaceCodes(ref StringBuilder text)
    {
        // Each pair of characters, taken by their low 8 bits, forms one code; an odd length is
        // padded with '\0' so the last pair is complete, which also changes the caller's builder.
        if (text.Length % 2 == 1) {
            text.Append('\0');
        }
        StringBuilder decoded = new StringBuilder(text.Length / 2);
        for (int i = 0; i < text.Length; i += 2) {
            decoded.Append(PdfUtility.CombineBytesToChar((byte)text[i], (byte)text[i + 1]));
        }
        // A mapped value can be longer than one character. Lookups continue after the inserted
        // characters, so they are not looked up again.
        for (int i = 0; i < decoded.Length; i++) {
            string mapped;
            if (decoded[i] >= minCode && decoded[i] <= maxCode && codeMap.TryGetValue((ushort)decoded[i], out mapped)) {
                decoded.Remove(i, 1);
                decoded.Insert(i, mapped);
                i += mapped.Length - 1;
            }
        }
        // The caller's reference is replaced by the new builder, whose length can differ from the
        // input's.
        text = decoded;
    }

    private void ParseStream(byte[] data)
    {
        long start;
        ByteReader2 reader;
        long end;
        int filterPosition;
        ChunkEnumerator chunks = null;
        reader = new ByteReader2(data, null);
        start = reader.Find(0, data.Length, Keyword.Stream);
        // Filter is searched for only before the stream keyword; Find returns -1 when it is
        // absent, which selects the unfiltered branch.
        filterPosition = reader.Find(0, (int)start, Keyword.Filter);
        if (filterPosition != -1) {
            filterPosition += CodeTables3.Table10Length;
            Queue<ResourceHeader> filters;
            string filterName = ByteTextHelpers.ReadName(data, filterPosition);
            start += CodeTables3.Table7Length;
            end = reader.Find((int)start, data.Length, Keyword.EndStream);
            // A missing or misplaced end keyword falls back to the end of the data.
            if (end < start || end > data.Length) {
                end = data.Length;
            }
            // CR and LF bytes are skipped at the start, and end is moved from the end keyword back
            // to the last byte and trimmed of trailing CR and LF, so CopyRange takes start through
            // end inclusive.
            while (start < end && (reader[start] == 10 || reader[start] == 13)) {
                start++;
            }
            end--;
            while (end >= start && (reader[end] == 10 || reader[end] == 13)) {
                end--;
            }
            byte[] encoded = reader.CopyRange(start, end + 1);
            filters = new Queue<ResourceHeader>();
            filters.Enqueue(new ResourceHeader() { Title = filterName, Headers = null });
            chunks = new ChunkEnumerator(PipelineRunner2.ApplyFilters(encoded, filters));
        } else {
            chunks = new ChunkEnumerator(data);
        }
        foreach (PendingWrite chunk in chunks) {
            ProcessChunk(chunk);
        }
    }

    private void ProcessChunk(PendingWrite chunk)
    {
        ChunkKind kind = chunk.Owner;
        // Chunks of any other kind are ignored.
        if (kind == ChunkKind.Range) {
            ParseRanges(chunk.Data);
        } else if (kind == ChunkKind.Char) {
            ParseChars(chunk.Data);
        }
    }

    private void ParseRanges(byte[] data)
    {
        for (int i = 0; i < data.Length; i++) {
            // Each entry reads as '<first>' '<last>' followed by either '<start>' or a bracketed
            // list of '<hex>' strings, where 60, 91, 93 and 62 are '<', '[', ']' and '>'. Any
            // bounds check that fails ends the whole parse, not just the current entry.
            if (data[i] == 60) {
                byte value;
                if (i + 4 >= data.Length)
                    break;
                int first = ByteTextHelpers.DecodeHexChar(data, i + 1);
                i += 3;
                do {
                    i++;
                } while (i < data.Length && data[i] != 60);
                if (i + 4 >= data.Length)
                    break;
                int last = ByteTextHelpers.DecodeHexChar(data, i + 1);
                i += 3;
                do {
                    i++;
                } while (i < data.Length && data[i] != 60 && data[i] != 91);
                if (i >= data.Length)
                    break;
                List<string> values;
                List<byte> bytes;
                if (data[i] == 60) {
                    if (i + 4 >= data.Length)
                        break;
                    int startValue = ByteTextHelpers.DecodeHexChar(data, i + 1);
                    i += 5;
                    // One start code fills consecutive characters: first 0x10, last 0x12 and start
                    // 0x41 give 'A', 'B' and 'C'.
                    AddRange(first, last, startValue);
                } else if (data[i] == 91) {
                    values = new List<string>();
                    i++;
                    for (; i < data.Length && data[i] != 93; i++) {
                        if (data[i] == 60) {
                            bytes = new List<byte>(4);
                            i++;
                            // Hex digits are read in pairs up to '>' and decoded as big-endian
                            // UTF-16, so '<0041>' becomes "A".
                            for (; i + 1 < data.Length && data[i] != 62; i += 2) {
                                value = (byte)ByteTextHelpers.HexDigitValue((char)data[i]);
                                value <<= 4;
                                value += (byte)ByteTextHelpers.HexDigitValue((char)data[i + 1]);
                                bytes.Add(value);
                            }
                            values.Add(Encoding.BigEndianUnicode.GetString(bytes.ToArray()));
                        }
                    }
                    AddRange(first, last, values.ToArray());
                }
            }
        }
    }

    private void ParseChars(byte[] data)
    {
        for (int i = 0; i < data.Length; i++) {
            if (data[i] == 60) {
                if (i + 4 >= data.Length)
                    break;
                int code = ByteTextHelpers.DecodeHexChar(data, i + 1);
                i += 3;
                do {
                    i++;
                } while (i < data.Length && data[i] != 60);
                if (i >= data.Length)
                    break;
                List<byte> bytes = new List<byte>(4);
                i++;
                byte value;
                for (; i + 1 < data.Length && data[i] != 62; i += 2) {
                    value = (byte)ByteTextHelpers.HexDigitValue((char)data[i]);
                    value <<= 4;
                    value += (byte)ByteTextHelpers.HexDigitValue((char)data[i + 1]);
                    bytes.Add(value);
                }
                string text = Encoding.BigEndianUnicode.GetString(bytes.ToArray());
                // A later entry for the same code replaces the earlier one.
                codeMap[(ushort)code] = text;
            }
        }
    }

    private void AddRange(int first, int last, string[] values)
    {
        int index = 0;
        // Assignment stops at last, at 65535 or when the values run out; first 5 and last 7 with
        // two values map only 5 and 6.
        for (; first <= last && first <= ushort.MaxValue && index < values.Length; index++) {
            codeMap[(ushort)first] = values[index];
            first++;
        }
    }

    private void AddRange(int first, int last, int startValue)
    {
        char value = default;
        while (first <= last && first <= ushort.MaxValue) {
            // startValue is truncated to 16 bits, so values past 65535 wrap around to 0.
            value = (char)(ushort)startValue;
            codeMap[(ushort)first] = value.ToString();
            first++;
            startValue++;
        }
    }

    private void ComputeBounds(Dictionary<ushort, string> map, ref ushort min, ref ushort max)
    {
        min = 65535;
        max = 0;
        ushort[] keys = new ushort[map.Count];
        map.Keys.CopyTo(keys, 0);
        ushort key = 0;
        for (int i = 0; i < map.Count; i++) {
            key = keys[i];
            if (key > max) {
                max = key;
            }
            if (key < min) {
                min = key;
            }
        }
    }
}
