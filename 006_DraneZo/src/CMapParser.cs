/*
 * Builds code-to-character tables from chunked byte data. Each chunk is scanned for '<'-delimited
 * hex codes followed by decimal values. Single codes go into singleMappings and high/low code
 * pairs into pairMappings. The constructor parses every chunk before it computes minCode and
 * maxCode from the single-code keys, so the bounds cover all chunks. A separate public helper
 * replaces a string builder with one that combines each pair of its characters into one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using DraneZo;
using DraneZo.Text;
using DraneZo.Facades;

internal sealed class CMapParser
{
    /// <summary>
    /// Together with maxCode, holds the lowest and highest key of singleMappings as set by the
    /// constructor; with no single mappings they end as 0xFFFF and 0.
    /// </summary>
    private ushort minCode;
    private System.Collections.Generic.Dictionary<char, char> singleMappings = new System.Collections.Generic.Dictionary<char, char>();
    /// <summary>
    /// Two-part codes keyed by their high and low halves, filled by CharMapping pair entries and by
    /// the five-argument AddRange.
    /// </summary>
    private System.Collections.Generic.Dictionary<CharPair2, char> pairMappings = new System.Collections.Generic.Dictionary<CharPair2, char>();
    private ushort maxCode = 65535;

    public CMapParser(byte[] data)
    {
        // Parsing must run first, because the bounds are read from singleMappings, which only
        // ParseChunk fills.
        ParseChunks(data);
        GetIndexBounds(singleMappings, out minCode, out maxCode);
    }

    public void ConvertHexPairs(ref StringBuilder s)
    {
        // Odd lengths get a '0' appended so that s[i + 1] stays in range; for example "ABC"
        // becomes "ABC0" and yields two characters.
        if (s.Length % 2 == 1)
            s.Append("0");

        var s1 = new StringBuilder(s.Length / 2);
        for (int i = 0; i < s.Length; i += 2)
        {
            // Each character is cast to byte, so only its low eight bits reach CombineBytesToChar.
            s1.Append(PdfUtility.CombineBytesToChar((byte)s[i], (byte)s[i + 1]));
        }

        // Replaces the caller's reference through ref; the builder that was passed in keeps any
        // padding appended above.
        s = s1;
    }

    private void ParseChunks(byte[] data)
    {
        foreach (PendingWrite s in new ChunkEnumerator(data))
        {
            ParseChunk(s);
        }
    }

    private void ParseChunk(PendingWrite cmap)
    {
        int i;
        byte[] mapData = cmap.Data;
        switch (cmap.Owner)
        {
            // The code treats each code as the four characters after '<', so position i + 5 is '>'
            // for a single code and the start of a low half for a two-part code. A truncated entry
            // breaks out of the loop and drops the rest of this chunk.
            case ChunkKind.RangeMapping:
                for (i = 0; i < mapData.Length; i++)
                {
                    if (mapData[i] == '<')
                    {
                        if (i + 5 >= mapData.Length)
                            break;
                        char beginIndex = ByteTextHelpers.DecodeHexChar(mapData, i + 1);
                        i += 5;
                        if (mapData[i] != '>')
                        { // <from pair> <to pair> value
                            // Two-part range: a decoded begin pair (1, 2), end pair (3, 4) and
                            // value 65 give pairs (1,2) to (1,4), (2,2) to (2,4) and (3,2) to
                            // (3,4) the values 65 through 73.
                            if (i + 3 >= mapData.Length)
                                break;
                            char beginLow = ByteTextHelpers.DecodeHexChar(mapData, i);
                            i += 4;
                            while (++i < mapData.Length && mapData[i] != '<') { } // search for the next '<'

                            if (i + 8 >= mapData.Length)
                                break;
                            char endIndex = ByteTextHelpers.DecodeHexChar(mapData, i + 1);
                            char endLow = ByteTextHelpers.DecodeHexChar(mapData, i + 5);
                            i += 9;
                            while (++i < mapData.Length && !ByteTextHelpers.IsAsciiDigit(mapData[i])) { } // search for the first digit
                            if (i >= mapData.Length)
                                break;

                            // Digits are read as decimal, not hex, and the int is later cast to
                            // char, which keeps only its low 16 bits.
                            int value = 0;
                            for (; i < mapData.Length && ByteTextHelpers.IsAsciiDigit(mapData[i]); i++)
                            {
                                value *= 10;
                                value = value + (mapData[i] - '0');
                            }

                            AddRange(beginIndex, beginLow, endIndex, endLow, value);
                        }
                        else
                        { // <from> <to> value
                            // Single-code range: begin 10, end 12 and value 100 map 10, 11 and 12
                            // to 100, 101 and 102.
                            while (++i < mapData.Length && mapData[i] != '<') { } // search for the next '<'

                            if (i + 5 >= mapData.Length)
                                break;
                            var val = ByteTextHelpers.DecodeHexChar(mapData, i + 1);
                            i += 5;
                            while (++i < mapData.Length && !ByteTextHelpers.IsAsciiDigit(mapData[i])) { } // search for the first digit
                            if (i >= mapData.Length)
                                break;

                            int value = 0;
                            for (; i < mapData.Length && ByteTextHelpers.IsAsciiDigit(mapData[i]); i++)
                            {
                                value *= 10;
                                value = value + (mapData[i] - '0');
                            }

                            AddRange(beginIndex, (char)val, (char)value);
                        }
                    }
                }

                break;
            // Character entries: '<' plus four characters is one code mapped to the following
            // decimal number, and eight characters form a high/low pair for pairMappings, with
            // endIndex holding the low half.
            case ChunkKind.CharMapping:
                for (int j = 0; j < mapData.Length; j++)
                    if (mapData[j] == '<')
                    {
                        if (j + 5 >= mapData.Length)
                            break;
                        var startIndex = ByteTextHelpers.DecodeHexChar(mapData, j + 1);
                        j += 5;
                        if (mapData[j] != '>')
                        {// <index pair> value
                            if (j + 3 >= mapData.Length)
                                break;
                            var endIndex = ByteTextHelpers.DecodeHexChar(mapData, j);
                            j += 4;
                            while (++j < mapData.Length && !ByteTextHelpers.IsAsciiDigit(mapData[j])) ; // search for the first digit
                            if (j >= mapData.Length)
                                break;

                            int value = 0;
                            for (; j < mapData.Length && ByteTextHelpers.IsAsciiDigit(mapData[j]); j++)
                            {
                                value *= 10;
                                value = value + (mapData[j] - '0');
                            }

                            // Dictionary.Add throws ArgumentException on a key already present,
                            // here and in every other Add, so a code mapped twice anywhere in the
                            // data aborts the constructor.
                            pairMappings.Add(new CharPair2 { High = startIndex, Low = endIndex }, (char)value);
                        }
                        else
                        {// index value
                            while (++j < mapData.Length && !ByteTextHelpers.IsAsciiDigit(mapData[j])) ; // search for the first digit
                            if (j >= mapData.Length)
                                break;

                            int value = 0;
                            for (; j < mapData.Length && ByteTextHelpers.IsAsciiDigit(mapData[j]); j++)
                            {
                                value *= 10;
                                value = value + (mapData[j] - '0');
                            }

                            singleMappings.Add(startIndex, (char)value);
                        }
                    }

                break;
        }
    }

    /// <summary>
    /// The range is inclusive, and an end below the begin adds nothing. beginChar is a char and
    /// wraps from 0xFFFF to 0, while code is an int, so the loop still ends when endIndex is
    /// 0xFFFF.
    /// </summary>
    private void AddRange(char beginIndex, char endIndex, char beginChar)
    {
        for (int code = beginIndex; code <= endIndex; beginChar++, code++)
        {
            singleMappings.Add((char)code, beginChar);
        }
    }

    /// <summary>
    /// value is never reset when high advances, so every pair in row order gets the next
    /// consecutive value.
    /// </summary>
    private void AddRange(char highStart, char lowStart, char highEnd, char lowEnd,
        int value)
    {
        for (int high = highStart; high <= highEnd; high++)
        {
            // Each high value gets pairs for every low code starting at lowStart.
            // The bound on low is inclusive.
            for (int low = lowStart; low <= lowEnd; low++)
            {
                var indexes = new CharPair2 { High = (char)high, Low = (char)low };
                pairMappings.Add(indexes, (char)value);
                value++;
            }
        }
    }

    /// <summary>
    /// Scans each key once; an empty dictionary leaves the minimum 0xFFFF above the maximum 0.
    /// </summary>
    private void GetIndexBounds(System.Collections.Generic.Dictionary<char, char> dict,
                      out ushort minIndex, out ushort maxIndex)
    {
        minIndex = 0xffff;
        maxIndex = 0;
        var keys = new char[dict.Count];
        dict.Keys.CopyTo(keys, 0);
        ushort temp = 0;
        for (int i = 0; i < dict.Count; i++)
        {
            temp = (ushort)keys[i];
            if (temp > maxIndex)
                maxIndex = temp;
            if (temp < minIndex)
                minIndex = temp;
        }
    }
}
