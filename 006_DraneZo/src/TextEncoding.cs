/*
 * Turns PDF string operands into numeric character codes and into decoded text, following the mode
 * that the Table rule set reports. Raw strings take each char as one byte-sized unit, and hex
 * strings take two hex digits per byte. Units are then grouped per mode: one unit per code, fixed
 * two-byte codes, or variable-length codes found by testing prefixes of up to four units against
 * the Table. The Enumerate methods push each code and an index to a CodeUnitHandler, and their
 * ranged overloads report only part of the string; DecodeName and the Decode helpers feed those
 * codes through the abstract GetCharacter to build text. SelectChar goes the other way, from a
 * glyph id through GetCodes to one chosen code. In the enumerating variable-length scans an
 * unmatched unit is reported as UInt32.MaxValue, which decoding turns into char 0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

internal abstract class TextEncoding
{
    /// <summary>
    /// Supplies the mode and matching rules that every dispatch and scanner consults; a subclass
    /// must assign it before any of those methods run, or they throw NullReferenceException.
    /// </summary>
    protected RuleSetBase Table;
    /// <summary>
    /// Scratch buffers of four units, shared by the scanners on this instance; four matches the
    /// longest prefix the loops try (four chars or eight hex digits).
    /// </summary>
    protected byte[] ByteBuffer = new byte[4];
    protected char[] CharBuffer = new char[4];

    /// <summary>
    /// Chooses between the two decoding paths by the string's first and last characters. When both
    /// markers match, the angle brackets are trimmed and the body is read as hex digits through
    /// EnumerateCodeUnits; any other text is read as raw units through EnumerateCodes. TrimStart
    /// and TrimEnd remove every leading '&lt;' and every trailing '&gt;', not just one of each.
    /// </summary>
    public string DecodeName(string text)
    {
        if (text.StartsWith(StringDecoder2.GetString(1580706448)) && text.EndsWith(StringDecoder2.GetString(1580706472)))
        {
            return this.DecodeString((text.TrimStart('<').TrimEnd('>')));
        }

        return this.DecodeStringFromCodes(text);
    }

    /// <summary>
    /// Maps a glyph id back to one character code from the list GetCodes supplies; an empty list
    /// gives char 0. When PdfUtility.IsNbspCode flags the first code, a plain space (32) anywhere
    /// in the list wins, so codes [160, 32] give 32 if 160 is flagged. The result is truncated to
    /// char.
    /// </summary>
    public char SelectChar(char gid, FontResource fspr)
    {
        List<uint> codes = this.GetCodes(gid);
        if (codes.Count == 0)
        {
            return (char)0;
        }

        if ((codes.Count > 0) && PdfUtility.IsNbspCode((int) codes[0]))
        {
            foreach (uint code in codes)
            {
                if (code == 32)
                {
                    return (char)code;
                }
            }
        }

        // Only glyph ids below 0x100 with several candidates go through ChooseCode; every other
        // case takes the first code.
        if ((gid < 0x100) && (codes.Count > 1))
        {
            return (char)this.ChooseCode(codes, gid, fspr);
        }

        return (char)codes[0];
    }

    /// <summary>
    /// Picks one of several codes for a glyph. Without a BoundElement font that has non-zero start
    /// and end indices and a children list, it prefers a code equal to gid and falls back to the
    /// first. With such a font, each code becomes a child index by subtracting the start index, and
    /// the first code whose child's GetSm() has non-zero length and which differs from gid wins.
    /// Example: start 30, codes [32, 65], gid 65: code 32 maps to child 2 and is returned if that
    /// child qualifies.
    /// </summary>
    private uint ChooseCode(List<uint> arCIDs, char gid, FontResource fspr)
    {
        if (arCIDs.Count == 0)
        {
            return 0;
        }

        if (arCIDs.Count == 1)
        {
            return arCIDs[0];
        }

        // The pattern variable font is definitely assigned after this block, because the block
        // returns whenever the match or any of the checks fails.
        if (!(((object)fspr is BoundElement font) && (font.GetStartIndex() != 0) &&
              (font.GetEndIndex() != 0) && (font.GetChildren() != null)))
        {
            if (this.TryFindCode(arCIDs, gid, out var code))
            {
                return code;
            }

            // fallback to the first code
            return arCIDs[0];
        }

        for (int i = 0; i < arCIDs.Count; i++)
        {
            // Codes below the start index, or beyond the child count, give an index outside the
            // range test and are skipped.
            var ind = (int)(arCIDs[i] - font.GetStartIndex());
            if (ind >= 0 && ind < font.GetChildren().Count)
            {
                var crr = font.GetChildren()[ind];
                if (crr.GetSm().GetLength() != 0 && arCIDs[i] != gid)
                {
                    return arCIDs[i];
                }
            }
        }

        return arCIDs[0];
    }

    /// <summary>
    /// Linear search for a code equal to the glyph id. On a miss, code is 0 and false is returned,
    /// so callers must check the result rather than the out value.
    /// </summary>
    private bool TryFindCode(IList<uint> arCIDs, char gid, out uint code)
    {
        foreach (uint cid in arCIDs)
        {
            if (cid == gid)
            {
                code = cid;
                return true;
            }
        }

        code = 0;
        return false;
    }

    /// <summary>
    /// Casts the char to a code and asks the subclass's GetCharacter; the fixed two-byte scanners
    /// treat a result of 0 as a code with no mapping.
    /// </summary>
    public char MapCharacter(char gid)
    {
        return this.GetCharacter((uint) gid);
    }

    /// <summary>
    /// Packs the first count bytes big-endian: buff {0x81, 0x40} with count 2 gives 0x8140.
    /// </summary>
    public uint ReadBigEndian(byte[] buff, int count)
    {
        uint value = 0;
        for (int i = 0; i < count; i++)
        {
            value = (uint) ((int) buff[i] << 8 * (count - i - 1)) | value;
        }

        return value;
    }

    /// <summary>
    /// Same packing for chars, each shifted 8 bits per position, so the chars are treated as byte
    /// values: {'A', 'B'} gives 0x4142.
    /// </summary>
    public uint ReadBigEndian(char[] buff, int count)
    {
        uint value = 0;
        for (int i = 0; i < count; i++)
        {
            value = (uint) ((int) buff[i] << 8 * (count - i - 1)) | value;
        }

        return value;
    }

    /// <summary>
    /// Same packing read from a string, stopping when the string runs out. Units already read keep
    /// their high shifts, so "A" with count 2 gives 0x4100, not 0x41.
    /// </summary>
    public uint ReadBigEndian(string line, int startIndex, int count)
    {
        uint value = 0;
        for (int i = 0; i < count; i++)
        {
            if ((startIndex + i) >= line.Length)
            {
                return value;
            }

            value = (uint) ((int) line[startIndex + i] << 8 * (count - i - 1)) | value;
        }

        return value;
    }

    /// <summary>
    /// Converts a raw string to codes by table mode: one code per char, two chars per fixed code,
    /// or variable-length codes matched against the Table. Every mode other than the first two
    /// takes the variable path.
    /// </summary>
    public List<uint> ToCodes(string line)
    {
        switch (this.Table.GetMode())
        {
            case RuleSetBase.RuleMode.singleBytes:
            {
                return this.CodesFromChars(line);
            }

            case RuleSetBase.RuleMode.paddedHexNumbers:
            {
                return this.CodesFromHexWithSpaces(line);
            }

            default:
            {
                return this.CodesFromVariableHex(line);
            }
        }
    }

    /// <summary>
    /// While the cursor still has input, its next line is converted as a raw string. Otherwise the
    /// token must be an EncodedText2, or the cast throws InvalidCastException. Its raw text, minus
    /// the first and last character, is then parsed as hex digits in the same three ways.
    /// </summary>
    public List<uint> ToCodes(ITextCursor token)
    {
        if (!token.IsAtEnd())
        {
            return this.ToCodes(token.ReadLine());
        }

        // remove '<' and '>'
        var hexString = ((EncodedText2)token).GetRawText();
        // Needs at least two characters, since a shorter raw text makes Remove throw; "<0041>"
        // becomes "0041".
        hexString = hexString.Remove(hexString.Length - 1, 1).Remove(0, 1);
        switch (this.Table.GetMode())
        {
            case RuleSetBase.RuleMode.singleBytes:
            {
                return this.CodesFromHexPairs(hexString);
            }

            case RuleSetBase.RuleMode.paddedHexNumbers:
            {
                return this.CodesFromHexQuads(hexString);
            }

            default:
            {
                return this.CodesFromByteHex(hexString);
            }
        }
    }

    /// <summary>
    /// Streams raw-string codes to action instead of building a list and returns the count from the
    /// chosen scanner. A null action, or a mode outside the three handled, returns 0 without
    /// calling anything.
    /// </summary>
    public int EnumerateCodes(string line, CodeUnitHandler action)
    {
        if (action == null)
        {
            return 0;
        }

        switch (this.Table.GetMode())
        {
            default:
            {
                break;
            }

            case RuleSetBase.RuleMode.singleBytes:
            {
                return this.InvokeForChars(line, action);
            }

            case RuleSetBase.RuleMode.paddedHexNumbers:
            {
                return this.InvokeForHexQuads(line, action);
            }

            case RuleSetBase.RuleMode.hexNumbers:
            {
                return this.InvokeForMixed(line, action);
            }
        }

        return 0;
    }

    protected List<uint> CodesFromChars(string line)
    {
        int i = 0;
        // Each char becomes its own code: "AB" gives [0x41, 0x42].
        List<uint> codes = new List<uint>();
        for (; i < line.Length; i++)
        {
            codes.Add((uint) line[i]);
        }

        return codes;
    }

    /// <summary>
    /// Two hex digits per code: "0A41" gives [0x0A, 0x41]. The length must be even, because a lone
    /// trailing digit makes Substring throw.
    /// </summary>
    protected List<uint> CodesFromHexPairs(string line)
    {
        int i = 0;
        List<uint> codes = new List<uint>();
        while (i < line.Length)
        {
            string code = line.Substring(i, 2);
            codes.Add(uint.Parse(code, NumberStyles.HexNumber));
            i += 2;
        }

        return codes;
    }

    /// <summary>
    /// Reads the raw string two chars at a time as one 16-bit code, so "AB" gives 0x4142. When that
    /// code has no mapping and its first char is whitespace, the code becomes the first value
    /// CodesFromHexQuads parses from a fixed StringDecoder2 string. Only that one char is consumed,
    /// so the next code starts right after the whitespace.
    /// </summary>
    protected List<uint> CodesFromHexWithSpaces(string line)
    {
        int i = 0;
        List<uint> codes = new List<uint>();
        while (i < line.Length)
        {
            int n = 2;
            uint value = this.ReadBigEndian(line, i, 2);
            if ((0 == this.MapCharacter((char) value)) && char.IsWhiteSpace(line[i]))
            {
                value = this.CodesFromHexQuads(StringDecoder2.GetString(1581185153))[0];
                n = 1;
            }

            codes.Add(value);
            i += n;
        }

        return codes;
    }

    /// <summary>
    /// Four hex digits per code: "00410042" gives [0x41, 0x42]. A string shorter than four becomes
    /// one code of its own length, so "41" gives [0x41]. A longer string whose length is not a
    /// multiple of four makes the last Substring throw.
    /// </summary>
    protected List<uint> CodesFromHexQuads(string line)
    {
        int step = 4;
        if (line.Length < step)
        {
            step = line.Length;
        }

        int i = 0;
        List<uint> codes = new List<uint>();
        while (i < line.Length)
        {
            string code = line.Substring(i, step);
            codes.Add(uint.Parse(code, NumberStyles.HexNumber));
            i += step;
        }

        return codes;
    }

    /// <summary>
    /// Grows a candidate from one to four chars until Table.MatchesChars accepts it, then packs
    /// those chars big-endian and moves past them. Example: if char 0x81 alone fails and 0x81
    /// followed by 0x40 matches, the code is 0x8140 and i advances by 2. A position where no prefix
    /// matches is skipped one char at a time and adds nothing, so the list can be shorter than the
    /// input.
    /// </summary>
    protected List<uint> CodesFromVariableHex(string line)
    {
        int len;
        bool done;
        uint value = 0;
        int i = 0;
        done = false;
        List<uint> codes = new List<uint>();
        char[] buff = new char[4];
        while (i < line.Length)
        {
            int remainLen = line.Length - i;
            // At most four chars, fewer near the end, so the candidate never reads past the
            // string.
            int len_2 = (remainLen > 3) ? 4 : remainLen;
            for (len = 0; len < len_2; len++)
            {
                buff[len] = line[i + len];
                done = this.Table.MatchesChars(buff, len + 1);
                if (done)
                {
                    value = this.ReadBigEndian(buff, len + 1);
                    i += len + 1;
                    break;
                }
            }

            if (!done)
            {
                i++;
            }
            else
            {
                codes.Add(value);
            }
        }

        return codes;
    }

    /// <summary>
    /// Hex-digit version of the variable scan. Each candidate byte is parsed from two digits into
    /// ByteBuffer, and up to four bytes (eight digits) are tried with Table.MatchesBytes. A match
    /// advances i by twice the byte count: "8140" with only the two-byte prefix matching gives
    /// 0x8140 and i += 4. An unmatched position skips one byte (two digits) and adds nothing.
    /// </summary>
    protected List<uint> CodesFromByteHex(string line)
    {
        int len;
        bool done;
        uint value = 0;
        int i = 0;
        done = false;
        List<uint> codes = new List<uint>();
        while (i < line.Length)
        {
            int remainLen = line.Length - i;
            int len_2 = (remainLen > 7) ? 8 : remainLen;
            for (len = 0; len < (len_2 / 2); len++)
            {
                this.ByteBuffer[len] = byte.Parse(line.Substring(i + (len * 2), 2), NumberStyles.HexNumber);
                done = this.Table.MatchesBytes(this.ByteBuffer, len + 1);
                if (done)
                {
                    value = this.ReadBigEndian(this.ByteBuffer, len + 1);
                    i += (len + 1) * 2;
                    break;
                }
            }

            if (!done)
            {
                i += 2;
            }
            else
            {
                codes.Add(value);
            }
        }

        return codes;
    }

    /// <summary>
    /// Reports each char as its code with its position as index and returns the character count.
    /// </summary>
    protected int InvokeForChars(string line, CodeUnitHandler action)
    {
        int i = 0;
        for (; i < line.Length; i++)
        {
            action((uint) line[i], (uint) i);
        }

        return i;
    }

    /// <summary>
    /// Reads two chars per code, without the whitespace substitution of CodesFromHexWithSpaces, and
    /// indexes codes by pair number: "ABCD" reports 0x4142 at 0 and 0x4344 at 1 and returns 2.
    /// </summary>
    protected int InvokeForHexQuads(string line, CodeUnitHandler action)
    {
        uint code = 0;
        int i = 0;
        while (i < line.Length)
        {
            code = this.ReadBigEndian(line, i, 2);
            action(code, (uint) (i / 2));
            i += 2;
        }

        return i / 2;
    }

    /// <summary>
    /// Variable-length scan of a raw string that, unlike CodesFromVariableHex, reports every unit
    /// it steps over. A matched prefix is reported with its packed value. An unmatched position is
    /// reported as UInt32.MaxValue, and the scan then skips ahead. If the first char is not a
    /// prefix byte, it skips by the Table's GetRuleLength; otherwise it skips by the length
    /// ChooseLength picks from the rules matching the longest prefix. Indexes count units, not
    /// chars, and the return is the number reported.
    /// </summary>
    protected int InvokeForMixed(string line, CodeUnitHandler action)
    {
        int maxLen;
        int len;
        int i = 0;
        uint index;
        bool found = false;
        index = 0;
        while (i < line.Length)
        {
            uint code = 0;
            int remainLen = line.Length - i;
            maxLen = (remainLen > 3) ? 4 : remainLen;
            for (len = 0; len < maxLen; len++)
            {
                this.CharBuffer[len] = line[i + len];
                found = this.Table.MatchesChars(this.CharBuffer, len + 1);
                if (found)
                {
                    code = this.ReadBigEndian(this.CharBuffer, len + 1);
                    i += len + 1;
                    break;
                }
            }

            if (!found)
            {
                // This marker value is what DecodeString and DecodeStringFromCodes turn into char
                // 0.
                code = UInt32.MaxValue;
                // The char is cast to byte, keeping only its low eight bits, before the prefix
                // test.
                if (!this.Table.IsPrefixByte((byte) line[i]))
                {
                    i += (int) this.Table.GetRuleLength();
                }
                else
                {
                    List<IByteReader> result = null;
                    // Grows the byte prefix while MatchRules still finds rules for it, keeping the
                    // last non-empty rule list in result.
                    for (int j = 0; j < maxLen; j++)
                    {
                        this.ByteBuffer[j] = (byte) line[i + j];
                        List<IByteReader> mraResult = this.MatchRules(this.ByteBuffer, j + 1);
                        if (mraResult.Count != 0)
                        {
                            result = mraResult;
                            // Every byte up to maxLen matched some rule, so the skip length comes
                            // from that final list.
                            if (j == (maxLen - 1))
                            {
                                i += this.ChooseLength(result);
                                break;
                            }

                            continue;
                        }

                        // A failed match skips the length of the last matching rule and ends the scan.
                        i += this.ChooseLength(result);
                        break;
                    }
                }
            }

            action(code, index++);
        }

        return (int) index;
    }

    /// <summary>
    /// Hex-digit counterpart of EnumerateCodes, used by DecodeString. Each unit is one byte, one
    /// four-digit code or one variable-length code, depending on the mode. A null action or another
    /// mode returns 0.
    /// </summary>
    public int EnumerateCodeUnits(string line, CodeUnitHandler action)
    {
        if (action == null)
        {
            return 0;
        }

        switch (this.Table.GetMode())
        {
            default:
            {
                break;
            }

            case RuleSetBase.RuleMode.singleBytes:
            {
                return this.InvokeForHexPairs(line, action);
            }

            case RuleSetBase.RuleMode.paddedHexNumbers:
            {
                return this.InvokeForQuads(line, action);
            }

            case RuleSetBase.RuleMode.hexNumbers:
            {
                return this.InvokeForBytes(line, action);
            }
        }

        return 0;
    }

    /// <summary>
    /// Each pair of hex digits is one code indexed by byte position: "0A41" reports 0x0A at 0 and
    /// 0x41 at 1 and returns 2.
    /// </summary>
    protected int InvokeForHexPairs(string line, CodeUnitHandler action)
    {
        int i = 0;
        for (; i < line.Length; i += 2)
        {
            uint code = uint.Parse(line.Substring(i, 2), NumberStyles.HexNumber);
            action(code, (uint) (i / 2));
        }

        return i / 2;
    }

    /// <summary>
    /// Reads four hex digits per code and counts codes in y. A tail shorter than four is
    /// left-padded with zeros, so a trailing "41" is read as "0041". If a code has no mapping and
    /// its first two digits parse to a whitespace char (such as "20" for a space), the code becomes
    /// the fixed StringDecoder2 value. Only two digits are then consumed, so the next code starts
    /// right after that byte.
    /// </summary>
    protected int InvokeForQuads(string line, CodeUnitHandler action)
    {
        int y = 0;
        int i = 0;
        while (i < line.Length)
        {
            uint code;
            string codeHexStr;
            if ((i + 4) > line.Length)
            {
                codeHexStr = line.Substring(i).PadLeft(4, '0');
            }
            else
            {
                codeHexStr = line.Substring(i, 4);
            }

            int num = 4;
            code = uint.Parse(codeHexStr, NumberStyles.HexNumber);

            if ((0 == this.MapCharacter((char) code)) &&
                char.IsWhiteSpace((char) uint.Parse(line.Substring(i, 2), NumberStyles.HexNumber)))
            {
                code = this.CodesFromHexQuads(StringDecoder2.GetString(1581185153))[0];
                num = 2;
            }

            action(code, (uint) y);
            y++;
            i += num;
        }

        return y;
    }

    /// <summary>
    /// Hex-digit version of InvokeForMixed. Bytes come from digit pairs, up to four bytes are tried
    /// with MatchesBytes, and unmatched units are reported as UInt32.MaxValue. Every skip length
    /// from GetRuleLength or ChooseLength is doubled to count digits, and the return is the number
    /// of units reported.
    /// </summary>
    protected int InvokeForBytes(string line, CodeUnitHandler action)
    {
        // An odd-length line gets a fixed StringDecoder2 string inserted before its last digit
        // before scanning starts.
        if ((line.Length % 2) == 1)
        {
            line = line.Insert(line.Length - 1, StringDecoder2.GetString(1580706923));
        }

        int maxLen;
        int len;
        int i = 0;
        uint index;
        bool found = false;
        index = 0;
        while (i < line.Length)
        {
            uint code = 0;
            List<IByteReader> result;
            int remainLen = line.Length - i;
            // At most eight digits, which is four bytes and fills ByteBuffer exactly.
            maxLen = (remainLen > 7) ? 8 : remainLen;
            for (len = 0; len < (maxLen / 2); len++)
            {
                this.ByteBuffer[len] = byte.Parse(line.Substring(i + (len * 2), 2), NumberStyles.HexNumber);
                found = this.Table.MatchesBytes(this.ByteBuffer, len + 1);
                if (found)
                {
                    code = this.ReadBigEndian(this.ByteBuffer, len + 1);
                    i += (len + 1) * 2;
                    break;
                }
            }

            if (!found)
            {
                code = UInt32.MaxValue;
                if (!this.Table.IsPrefixByte(byte.Parse(line.Substring(i, 2), NumberStyles.HexNumber)))
                {
                    i += (int) this.Table.GetRuleLength() * 2;
                }
                else
                {
                    result = null;
                    for (int j = 0; j < (maxLen / 2); j++)
                    {
                        this.ByteBuffer[j] = byte.Parse(line.Substring(i + (j * 2), 2), NumberStyles.HexNumber);
                        List<IByteReader> mraResult = this.MatchRules(this.ByteBuffer, j + 1);
                        if (mraResult.Count != 0)
                        {
                            result = mraResult;
                            if (j == ((maxLen / 2) - 1))
                            {
                                i += this.ChooseLength(result) * 2;
                                break;
                            }

                            continue;
                        }

                        i += this.ChooseLength(result) * 2;
                        break;
                    }
                }
            }

            action(code, index++);
        }

        return (int) index;
    }

    /// <summary>
    /// Ranged form of EnumerateCodes: only units with index from start through end, inclusive,
    /// reach action. A null action or another mode returns 0.
    /// </summary>
    public int EnumerateCodes(string line, int start, int end, CodeUnitHandler action)
    {
        if (action == null)
        {
            return 0;
        }

        switch (this.Table.GetMode())
        {
            default:
            {
                break;
            }

            case RuleSetBase.RuleMode.singleBytes:
            {
                return this.InvokeForChars(line, start, end, action);
            }

            case RuleSetBase.RuleMode.paddedHexNumbers:
            {
                return this.InvokeForHexQuads(line, start, end, action);
            }

            case RuleSetBase.RuleMode.hexNumbers:
            {
                return this.InvokeForMixed(line, start, end, action);
            }
        }

        return 0;
    }

    /// <summary>
    /// Reports chars start through end inclusive with their absolute positions and returns end -
    /// start + 1. end must be below the string length, or line[i] throws.
    /// </summary>
    protected int InvokeForChars(string line, int start, int end, CodeUnitHandler action)
    {
        int i = start;
        for (; i < (end + 1); i++)
        {
            action(line[i], (uint) i);
        }

        return (i - start);
    }

    /// <summary>
    /// Doubles start and end to turn unit indexes into char offsets, then reads two chars per code.
    /// Example: start 1 and end 2 read offsets 2 and 4, report indexes 1 and 2, and return 2.
    /// </summary>
    protected int InvokeForHexQuads(string line, int start, int end, CodeUnitHandler action)
    {
        uint code = 0;
        start *= 2;
        end *= 2;
        int i = start;
        for (; i < (end + 1); i += 2)
        {
            code = this.ReadBigEndian(line, i, 2);
            action(code, (uint) (i / 2));
        }

        return (i - start) / 2;
    }

    /// <summary>
    /// Variable-length units cannot be located by arithmetic, so the scan always begins at the
    /// start of the string and counts units in index. It calls action only once index reaches start
    /// and returns as soon as index passes end. The return is therefore end + 1 when the range ends
    /// inside the string, not the number reported: start 2 and end 3 report units 2 and 3 and
    /// return 4. Reported indexes are absolute.
    /// </summary>
    protected int InvokeForMixed(string line, int start, int end, CodeUnitHandler action)
    {
        int maxLen;
        int len;
        int i = 0;
        uint index;
        bool found = false;
        index = 0;
        while (i < line.Length)
        {
            uint code = 0;
            int remainLen = line.Length - i;
            maxLen = (remainLen > 3) ? 4 : remainLen;
            for (len = 0; len < maxLen; len++)
            {
                this.CharBuffer[len] = line[i + len];
                found = this.Table.MatchesChars(this.CharBuffer, len + 1);
                if (found)
                {
                    code = this.ReadBigEndian(this.CharBuffer, len + 1);
                    i += len + 1;
                    break;
                }
            }

            if (!found)
            {
                code = UInt32.MaxValue;
                if (!this.Table.IsPrefixByte((byte) line[i]))
                {
                    i += (int) this.Table.GetRuleLength();
                }
                else
                {
                    List<IByteReader> result = null;
                    for (int j = 0; j < maxLen; j++)
                    {
                        // Guards the buffer fill near the end of the string; a position past the
                        // end leaves the previous byte in ByteBuffer.
                        if ((i + j) < line.Length)
                        {
                            this.ByteBuffer[j] = (byte) line[i + j];
                        }

                        List<IByteReader> mraResult = this.MatchRules(this.ByteBuffer, j + 1);
                        if (mraResult.Count != 0)
                        {
                            result = mraResult;
                        }
                        else
                        {
                            i += this.ChooseLength(result);
                            break;
                        }
                    }
                }
            }

            // Equivalent to index >= start.
            if ((int) index > (start - 1))
            {
                action(code, index);
            }

            index++;

            if (index > end)
            {
                return (int) index;
            }
        }

        return (int) index;
    }

    /// <summary>
    /// Ranged hex counterpart: units from start through end are reported. A null action or another
    /// mode returns 0.
    /// </summary>
    public int EnumerateCodeUnits(string line, int start, int end, CodeUnitHandler action)
    {
        if (action == null)
        {
            return 0;
        }

        switch (this.Table.GetMode())
        {
            default:
            {
                break;
            }

            case RuleSetBase.RuleMode.singleBytes:
            {
                return this.InvokeForHexPairs(line, start, end, action);
            }

            case RuleSetBase.RuleMode.paddedHexNumbers:
            {
                return this.InvokeForQuads(line, start, end, action);
            }

            case RuleSetBase.RuleMode.hexNumbers:
            {
                return this.InvokeForBytes(line, start, end, action);
            }
        }

        return 0;
    }

    protected int InvokeForHexPairs(string line, int start, int end, CodeUnitHandler action)
    {
        // Converts unit indexes to digit offsets, two per byte. Start 1 and end 2 over "0A4142"
        // report 0x41 at 1 and 0x42 at 2 and return 2; indexes are absolute byte positions.
        int i = start * 2;
        int y = (end + 1) * 2;
        for (; i < y; i += 2)
        {
            uint code = uint.Parse(line.Substring(i, 2), NumberStyles.HexNumber);
            action(code, (uint) (i / 2));
        }

        return (i / 2) - start;
    }

    /// <summary>
    /// Four digits per code from start to end inclusive, reported with absolute code indexes.
    /// Unlike the unranged form, there is no zero padding or whitespace substitution. An incomplete
    /// last quad stops the loop, so the return (codes walked minus start) can be smaller than end -
    /// start + 1.
    /// </summary>
    protected int InvokeForQuads(string line, int start, int end, CodeUnitHandler action)
    {
        int i = start * 4;
        int y = (end + 1) * 4;
        for (; i < y; i += 4)
        {
            if ((i + 4) > line.Length)
            {
                break;
            }

            uint code = uint.Parse(line.Substring(i, 4), NumberStyles.HexNumber);
            action(code, (uint) (i / 4));
        }

        return (i / 4) - start;
    }

    /// <summary>
    /// Walks hex digits from the beginning as InvokeForBytes does, without the odd-length
    /// insertion, and reports units from start to end. Unlike the raw ranged scan, it passes
    /// indexes relative to start, so the first reported unit gets 0. It returns end - start + 1
    /// when the range ends first, and otherwise the total number of units walked.
    /// </summary>
    protected int InvokeForBytes(string line, int start, int end, CodeUnitHandler action)
    {
        int maxLen;
        int len;
        int i = 0;
        uint index;
        bool found = false;
        index = 0;
        while (i < line.Length)
        {
            uint code = 0;
            List<IByteReader> result;
            int remainLen = line.Length - i;
            maxLen = (remainLen > 7) ? 8 : remainLen;
            for (len = 0; len < (maxLen / 2); len++)
            {
                this.ByteBuffer[len] = byte.Parse(line.Substring(i + (len * 2), 2), NumberStyles.HexNumber);
                found = this.Table.MatchesBytes(this.ByteBuffer, len + 1);
                if (found)
                {
                    code = this.ReadBigEndian(this.ByteBuffer, len + 1);
                    i += (len + 1) * 2;
                    break;
                }
            }

            if (!found)
            {
                code = UInt32.MaxValue;
                // Math.Min lets a single trailing digit still be parsed for the prefix test
                // instead of Substring throwing.
                if (!this.Table.IsPrefixByte(byte.Parse(line.Substring(i, Math.Min(2, line.Length - i)), NumberStyles.HexNumber)))
                {
                    i += (int) this.Table.GetRuleLength() * 2;
                }
                else
                {
                    result = null;
                    for (int j = 0; j < (maxLen / 2); j++)
                    {
                        int pos = i + (j * 2);
                        if (pos >= line.Length)
                        {
                            break;
                        }

                        int len_2;
                        // A lone trailing digit is parsed as a byte by itself, so "8" becomes
                        // 0x08.
                        if ((line.Length - pos) >= 2)
                        {
                            len_2 = 2;
                        }
                        else
                        {
                            len_2 = 1;
                        }

                        this.ByteBuffer[j] = byte.Parse(line.Substring(pos, len_2), NumberStyles.HexNumber);
                        List<IByteReader> mraResult = this.MatchRules(this.ByteBuffer, j + 1);
                        if (mraResult.Count != 0)
                        {
                            result = mraResult;
                        }
                        else if (result != null)
                        {
                            i += this.ChooseLength(result) * 2;
                            break;
                        }
                    }
                }
            }

            // index is uint and start is int, so both widen to long; with start 0 the test
            // compares against -1 and every unit passes.
            if (index > (start - 1))
            {
                uint realIndex = index - (uint) start;
                action(code, realIndex);
            }

            index++;

            if (index > end)
            {
                return end - start + 1;
            }
        }

        return (int) index;
    }

    /// <summary>
    /// Collects every range from Table.GetRanges whose MatchesPrefix accepts the first len bytes of
    /// data. An empty list means no rule starts with those bytes.
    /// </summary>
    protected List<IByteReader> MatchRules(byte[] data, int len)
    {
        List<IByteReader> result = new List<IByteReader>();
        foreach (IByteReader mra in this.Table.GetRanges())
        {
            if (mra.MatchesPrefix(data, len))
            {
                result.Add(mra);
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the ReadInt value of the rule with the smallest ReadByte value; on ties the first
    /// such rule wins, because the test is strict. A single rule is returned directly. The list
    /// must be non-empty, since an empty list makes mraArray[0] throw and a null list throws
    /// NullReferenceException.
    /// </summary>
    protected int ChooseLength(List<IByteReader> mraArray)
    {
        if (mraArray.Count == 1)
        {
            return mraArray[0].ReadInt();
        }

        int shortestId = 0;
        uint shortestLength = UInt32.MaxValue;
        for (int i = 0; i < mraArray.Count; i++)
        {
            byte length = mraArray[i].ReadByte();
            if (length < shortestLength)
            {
                shortestLength = length;
                shortestId = i;
            }
        }

        return mraArray[shortestId].ReadInt();
    }

    /// <summary>
    /// Decodes hex-digit text by running EnumerateCodeUnits and appending GetCharacter of each
    /// code, or char 0 for the UInt32.MaxValue marker. A mode outside the three handled appends
    /// nothing and yields an empty string.
    /// </summary>
    protected string DecodeString(string line)
    {
        StringBuilder sb = new StringBuilder(line.Length);
        this.EnumerateCodeUnits(line, (code, _) =>
        {
            char c = code != UInt32.MaxValue ? this.GetCharacter(code) : (char)0;
            sb.Append(c);
        });
        return sb.ToString();
    }

    /// <summary>
    /// Same decoding for raw text, through EnumerateCodes.
    /// </summary>
    protected string DecodeStringFromCodes(string line)
    {
        StringBuilder sb = new StringBuilder(line.Length);
        this.EnumerateCodes(line, (code, _) =>
        {
            char c = code != UInt32.MaxValue ? this.GetCharacter(code) : (char)0;
            sb.Append(c);
        });
        return sb.ToString();
    }

    /// <summary>
    /// index is a unit counter in the variable-length scans, but a char, byte or code position in
    /// the fixed ones; only the ranged InvokeForBytes makes it relative to start.
    /// </summary>
    public delegate void CodeUnitHandler(uint code, uint index);

    /// <summary>
    /// Maps one code to its character; 0 means no mapping, which the whitespace checks in the fixed
    /// two-byte scanners rely on.
    /// </summary>
    protected abstract char GetCharacter(uint code);
    /// <summary>
    /// Lists the codes for a glyph id; SelectChar returns char 0 when this list is empty and
    /// otherwise picks among the codes.
    /// </summary>
    protected abstract List<uint> GetCodes(char gid);
    public abstract string ToUnicodeString(char gid);
}
