/*
 * Reads entries from a text stream and stores code mappings in the CodeMap2 returned by
 * Handler.BuildParser(). Each entry is a pair of hex codes in angle brackets followed by a
 * destination: a hex value, a bracketed list of hex values, or a decimal number. Each entry also
 * adds a TwoByteRange to the ChartHost's Subscribers. Hex text of up to four digits, or an
 * eight-digit surrogate pair, maps to one code; other text is split by SetMultiCodeMapping into a
 * list of codes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

internal sealed class CmapTableReader : RtfParserBase
{
    /// <summary>
    /// Returns null if Handler is not a ChartHost.
    /// </summary>
    private ChartHost GetRangeHost()
    {
        return Handler as ChartHost;
    }

    /// <summary>
    /// a is the source stream, b the number of entries to read, and c the token that ends the
    /// block.
    /// </summary>
    protected override void ApplyTextEntry(StreamReader a, int b, string c)
    {
        for (var i = 0; i < b; i++)
        {
            var text = ReadDelimited(a, '<', '>');
            var text2 = ReadDelimited(a, '<', '>');
            var num = uint.Parse(text, NumberStyles.HexNumber);
            var c2 = uint.Parse(text2, NumberStyles.HexNumber);
            // Limits a range to 65536 codes. For example, start 0x0000 and end 0x20000 give last =
            // 0xFFFF; an end below the start stays as is, so the mapping loops do not run.
            var last = c2 >= num && c2 - num > ushort.MaxValue ? num + ushort.MaxValue : c2;
            // Only the low 16 bits of each code go into the TwoByteRange, split in the platform's
            // byte order.
            var array = BitConverter.GetBytes((ushort)num);
            var array2 = BitConverter.GetBytes((ushort)c2);
            GetRangeHost().Subscribers.Add(new RuleSetBase.TwoByteRange(array[0], array[1], array2[0], array2[1]));
            SkipWhitespace(a);
            var psr = a.Peek();
            // 60 is '<', so a hex destination follows.
            if (psr == 60)
            {
                var text3 = ReadDelimited(a, '<', '>');
                var num2 = text3.Length;
                // Up to four hex digits form one start code that rises by one for each source
                // code: <20><22><0041> maps 0x20, 0x21 and 0x22 to 0x41, 0x42 and 0x43.
                if (num2 <= 4)
                {
                    var num3 = int.Parse(text3, NumberStyles.HexNumber);
                    for (var j = num; j <= last; j++)
                    {
                        ((CodeMap2)Handler.BuildParser()).Set(j, num3++);
                        // Stopping at last keeps j from wrapping to zero and looping forever when
                        // last is uint.MaxValue.
                        if (j == last)
                        {
                            break;
                        }
                    }

                    continue;
                }

                switch (num2)
                {
                    case 8:
                    {
                        var num4 = CharUtilities.ParseSurrogatePair(text3);
                        if (num4 == -1)
                        {
                            if (num == c2)
                            {
                                SetMultiCodeMapping(num, text3);
                            }
                            else
                            {
                                MapCharacterRange(num, c2, text3);
                            }
                        }
                        else
                        {
                            for (var k = num; k <= last; k++)
                            {
                                ((CodeMap2)Handler.BuildParser()).Set(k, num4++);
                                if (k == last)
                                {
                                    break;
                                }
                            }
                        }

                        continue;
                    }
                    // Any other length is stored only for a single-code entry; for a real range
                    // nothing is mapped.
                    default:
                    {
                        if (num == c2)
                        {
                            SetMultiCodeMapping(num, text3);
                        }

                        continue;
                    }
                }
            }

            // 91 is '[': each code in the range takes its own hex string from the list, in order.
            if (psr == 91)
            {
                a.Read();
                for (var l = num; l <= last; l++)
                {
                    var text4 = ReadDelimited(a, '<', '>');
                    SetMultiCodeMapping(l, text4);
                    if (l == last)
                    {
                        break;
                    }
                }
            }
            else
            {
                // Otherwise the destination is a decimal token that rises by one per code.
                var num5 = int.Parse(ReadToken(a));
                for (var m = num; m <= last; m++)
                {
                    ((CodeMap2)Handler.BuildParser()).Set(m, num5++);
                    if (m == last)
                    {
                        break;
                    }
                }
            }
        }

        // Discards tokens until the terminating token c or the end of the stream.
        do
        {
        } while (!(ReadToken(a) == c) && !PdfUtility.AtEndOfStream(a));
    }

    /// <summary>
    /// Maps each code from a to b to a pair of codes. The first four hex digits of c stay fixed and
    /// the second four rise by one per code. The last byte must leave room for the whole range, or
    /// nothing is mapped. For example, a=0x10, b=0x12, c="00410042" maps to [0x41,0x42],
    /// [0x41,0x43] and [0x41,0x44].
    /// </summary>
    protected void MapCharacterRange(uint a, uint b, string c)
    {
        if (!byte.TryParse(c.Substring(6), NumberStyles.HexNumber, null, out var result) ||
            result > 255u - (b - a))
        {
            return;
        }

        if (!int.TryParse(c.Substring(0, 4), NumberStyles.HexNumber, null, out var result2))
        {
            return;
        }

        if (!int.TryParse(c.Substring(4, 4), NumberStyles.HexNumber, null, out var result3))
        {
            return;
        }

        for (var num = a; num <= b; num++)
        {
            List<int> b2 = new List<int> { result2 };
            var num2 = result3;
            result3 = num2 + 1;
            b2.Add(num2);
            var c2 = b2;
            ((CodeMap2)Handler.BuildParser()).Set(num, c2);
        }
    }

    /// <summary>
    /// Both add methods go through SetMapping.
    /// </summary>
    protected override void AddMapping(uint a, int b)
    {
        SetMapping(a, b);
    }

    protected override void AddRangeMapping(uint a, int b)
    {
        SetMapping(a, b);
    }

    protected override void SetMapping(uint a, int b)
    {
        ((CodeMap2)Handler.BuildParser()).Set(a, b);
    }

    protected override void SetMapping(uint a, string b)
    {
        var num = b.Length;
        // Text that is not valid hex is skipped without any mapping.
        if (num <= 4)
        {
            if (int.TryParse(b, NumberStyles.HexNumber, null, out var result))
            {
                ((CodeMap2)Handler.BuildParser()).Set(a, result);
            }

            return;
        }

        if (num == 8)
        {
            var num2 = CharUtilities.ParseSurrogatePair(b);
            if (num2 != -1)
            {
                ((CodeMap2)Handler.BuildParser()).Set(a, num2);
                return;
            }
        }

        SetMultiCodeMapping(a, b);
    }

    private void SetMultiCodeMapping(uint a, string b)
    {
        b = NormalizeEntry(b);
        var list = new List<int>();
        // Walks the text in four-digit steps. Where the next eight digits form a surrogate pair,
        // one code point is added and four extra digits are skipped. A shorter trailing piece is
        // parsed as it stands.
        for (var i = 0; i < b.Length; i += 4)
        {
            var text = b.Substring(i, Math.Min(4, b.Length - i));
            var num = CharUtilities.ParseSurrogatePair(b.Substring(i, Math.Min(8, b.Length - i)));
            if (num != -1)
            {
                list.Add(num);
                i += 4;
            }
            else
            {
                list.Add(Convert.ToInt32(text, 16));
            }
        }

        ((CodeMap2)Handler.BuildParser()).Set(a, list);
    }

    /// <summary>
    /// Replaces one particular entry text with another; any other text is returned unchanged.
    /// </summary>
    private static string NormalizeEntry(string a)
    {
        if (a.Equals(StringDecoder2.GetString(1581183839)))
        {
            a = StringDecoder2.GetString(1581183844);
        }

        return a;
    }
}
