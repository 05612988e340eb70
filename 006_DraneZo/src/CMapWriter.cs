/*
 * Serializes a RuleSetBase map into text bytes. The output has fixed header lines, optional font
 * lines, the map name and an active flag, the code space, the encoded ranges, and fixed closing
 * lines. The ranges are built first in a separate buffer by EncodeRanges and copied into the main
 * stream in the middle of the text. CollectRanges walks the map's codes and groups neighbouring
 * codes into HexToken runs, moving codes that map to several units into CodeMapping entries. Every
 * lookup branches on CreateBuilder: ById maps are read through ReferenceIndex, and all other
 * supported maps through CodeMap2.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using DraneZo;

internal partial class CMapWriter : IDataSerializer
{
    /// <summary>
    /// Fills the extra arguments of the full overload from the map itself: its description as the
    /// name, its active flag and its source font.
    /// </summary>
    public virtual byte[] Serialize(RuleSetBase cmap)
    {
        return Serialize(cmap, cmap.GetDescription(), cmap.GetIsActive(), cmap.GetSource());
    }

    public virtual byte[] Serialize(RuleSetBase cmap, string cmapName, bool isActive, FontDescriptor6 font)
    {
        // Unsupported maps are rejected before anything is written, so no partial output is
        // produced.
        if (cmap.CreateBuilder() == RuleSetBase.Builder2.Unsupported)
        {
            throw new IncorrectCMapUsageException(StringDecoder2.GetString(1581183363));
        }

        using (MemoryStream ms = new MemoryStream())
        using (StreamWriter mss = new StreamWriter(ms))
        {
            int rangeBlocks;
            byte[] ranges = EncodeRanges(cmap, out rangeBlocks);
            mss.WriteLine(StringDecoder2.GetString(1580668040));
            mss.WriteLine(string.Empty);
            mss.WriteLine(StringDecoder2.GetString(1580668163));
            mss.WriteLine(string.Empty);
            mss.WriteLine(StringDecoder2.GetString(1580668745));
            mss.WriteLine(string.Empty);
            // The font lines are written only when a font is given; the surrounding header and
            // name lines are written either way.
            if (font != null)
            {
                mss.WriteLine(StringDecoder2.GetString(1581183412));
                mss.WriteLine(string.Format(StringDecoder2.GetString(1581183058), font.GetFamilyName()));
                mss.WriteLine(string.Format(StringDecoder2.GetString(1581183092), font.GetStyleName()));
                mss.WriteLine(string.Format(StringDecoder2.GetString(1581183006), font.GetWeight().ToString()));
                mss.WriteLine(StringDecoder2.GetString(1581183008));
            }
            mss.WriteLine(string.Empty);
            mss.WriteLine(string.Format(StringDecoder2.GetString(1581183030), cmapName));
            mss.WriteLine(StringDecoder2.GetString(1580293683));
            // The flag is inverted: an inactive map writes 1 and an active map writes 0.
            mss.WriteLine(string.Format(StringDecoder2.GetString(1581183193), !isActive ? 1 : 0));
            // WriteCodeSpace writes to the same StreamWriter, so its text lands after the name and
            // flag lines.
            WriteCodeSpace(cmap, mss);
            // The flush is required because the range bytes go straight into the MemoryStream;
            // without it, buffered header text would end up after the ranges.
            mss.Flush();
            ms.Write(ranges, 0, ranges.Length);
            mss.WriteLine(StringDecoder2.GetString(1580668479));
            mss.WriteLine(StringDecoder2.GetString(1580668621));
            mss.WriteLine(StringDecoder2.GetString(1580668665));
            mss.WriteLine(StringDecoder2.GetString(1580668665));
            // A second flush pushes the closing lines into the MemoryStream before ToArray copies
            // it.
            mss.Flush();
            ms.Seek(0L, SeekOrigin.Begin);
            return ms.ToArray();
        }
    }

    /// <summary>
    /// Returns runs of consecutive codes whose first units also rise by one, each keeping only the
    /// text of its first code. Codes that map to several units are returned through singleMappings.
    /// Codes are taken in the key order of the underlying map. For example, codes 0x20, 0x21 and
    /// 0x22 mapping to units 32, 33 and 34 give one token (0x20, 0x22, text of 0x20). If 0x23 then
    /// maps to 40, that token is closed and a new run starts at 0x23.
    /// </summary>
    protected HexToken[] CollectRanges(RuleSetBase cmap, out CodeMapping[] singleMappings)
    {
        uint rangeStart, rangeEnd;
        List<HexToken> ranges = new List<HexToken>();
        string text;
        bool isMultiple;
        List<CodeMapping> mappings = new List<CodeMapping>();
        IEnumerable<uint> codes;
        if (cmap.CreateBuilder() == RuleSetBase.Builder2.ById)
        {
            codes = ((ReferenceIndex)cmap.BuildParser()).indexById.Keys;
        }
        else
        {
            codes = ((CodeMap2)cmap.BuildParser()).CodeToUnits.Keys;
        }
        rangeEnd = 0u;
        rangeStart = uint.MaxValue;
        int lastUnit, unit;
        int firstUnit = 0;
        lastUnit = 0;
        isMultiple = false;
        text = string.Empty;
        rangeStart = 0u;
        rangeEnd = uint.MaxValue;
        bool anyCode = false;
        foreach (uint code in codes)
        {
            anyCode = true;
            // A run opened by ResetRange on a multi-unit code is flushed on the next code. Its
            // start and end are still equal, so it goes into the single mappings.
            if (isMultiple)
            {
                if (rangeStart == rangeEnd)
                {
                    mappings.Add(new CodeMapping(rangeStart, text));
                }
                else
                {
                    ranges.Add(new HexToken(rangeStart, rangeEnd, text));
                }
                isMultiple = false;
                ResetRange(cmap, code, out rangeStart, out rangeEnd, out text, out firstUnit, out lastUnit, out isMultiple);
            }
            else if (code - rangeEnd != 1u || code == 0u)
            {
                // On the first code, code minus uint.MaxValue wraps to code plus 1. That equals 1
                // only for code 0, which is excluded, so the first code always lands here and
                // opens a run without emitting anything.
                if (rangeEnd == uint.MaxValue)
                {
                    ResetRange(cmap, code, out rangeStart, out rangeEnd, out text, out firstUnit, out lastUnit, out isMultiple);
                }
                else
                {
                    ranges.Add(new HexToken(rangeStart, rangeEnd, text));
                    ResetRange(cmap, code, out rangeStart, out rangeEnd, out text, out firstUnit, out lastUnit, out isMultiple);
                }
            }
            else
            {
                // The code is exactly rangeEnd + 1 here, so the run grows only if this code maps
                // to a single unit that is exactly lastUnit + 1.
                unit = GetFirstCode(cmap, code, out isMultiple);
                if (isMultiple)
                {
                    ranges.Add(new HexToken(rangeStart, rangeEnd, text));
                    isMultiple = false;
                    ResetRange(cmap, code, out rangeStart, out rangeEnd, out text, out firstUnit, out lastUnit, out isMultiple);
                }
                else if (unit - lastUnit != 1)
                {
                    ranges.Add(new HexToken(rangeStart, rangeEnd, text));
                    ResetRange(cmap, code, out rangeStart, out rangeEnd, out text, out firstUnit, out lastUnit, out isMultiple);
                }
                else
                {
                    rangeEnd = code;
                    lastUnit = unit;
                }
            }
        }
        // The final run is added only when at least one code was enumerated.
        if (anyCode)
        {
            // When the last code maps to several units, its run is still open at this point and is
            // added here as a one-code range, not as a single mapping.
            ranges.Add(new HexToken(rangeStart, rangeEnd, text));
        }
        singleMappings = mappings.ToArray();
        return ranges.ToArray();
    }

    /// <summary>
    /// Opens a one-code run at code. Setting lastUnit to firstUnit means the next code extends the
    /// run only if its first unit is firstUnit + 1.
    /// </summary>
    protected void ResetRange(RuleSetBase cmap, uint code, out uint rangeStart, out uint rangeEnd, out string text, out int firstUnit, out int lastUnit, out bool isMultiple)
    {
        rangeStart = code;
        text = GetCodeText(cmap, rangeStart, out isMultiple, out firstUnit);
        rangeEnd = code;
        lastUnit = firstUnit;
    }

    /// <summary>
    /// Sets each slot to the largest value of a 1-, 2-, 3- and 4-byte code (0xFF, 0xFFFF, 0xFFFFFF,
    /// 0xFFFFFFFF), the starting values from which UpdateMinimum can only lower a slot.
    /// </summary>
    protected void InitByteLimits(uint[] limits)
    {
        limits[0] = 255u;
        limits[1] = 65535u;
        limits[2] = 16777215u;
        limits[3] = uint.MaxValue;
    }

    /// <summary>
    /// Sorts the code into the first slot whose CharUtilities test it passes, checking from one
    /// byte upward, and lowers that slot if the code is smaller. A code that passes none of the
    /// tests changes nothing.
    /// </summary>
    protected void UpdateMinimum(uint code, uint[] limits)
    {
        if (CharUtilities.FitsInOneByte(code))
        {
            if (limits[0] > code)
            {
                limits[0] = code;
            }
            return;
        }
        if (CharUtilities.FitsInBmpRange(code))
        {
            if (limits[1] > code)
            {
                limits[1] = code;
            }
            return;
        }
        if (CharUtilities.FitsInThreeBytes(code))
        {
            if (limits[2] > code)
            {
                limits[2] = code;
            }
            return;
        }
        if (CharUtilities.FitsInFourBytes(code) && limits[3] > code)
        {
            limits[3] = code;
        }
    }

    /// <summary>
    /// Mirrors UpdateMinimum with the same slot order, but raises the chosen slot when the code is
    /// larger.
    /// </summary>
    protected void UpdateMaximum(uint code, uint[] limits)
    {
        if (CharUtilities.FitsInOneByte(code))
        {
            if (limits[0] < code)
            {
                limits[0] = code;
            }
            return;
        }
        if (CharUtilities.FitsInBmpRange(code))
        {
            if (limits[1] < code)
            {
                limits[1] = code;
            }
            return;
        }
        if (CharUtilities.FitsInThreeBytes(code))
        {
            if (limits[2] < code)
            {
                limits[2] = code;
            }
            return;
        }
        if (CharUtilities.FitsInFourBytes(code) && limits[3] < code)
        {
            limits[3] = code;
        }
    }

    /// <summary>
    /// Scans the keys of whichever structure CreateBuilder selects, the same key source that
    /// CollectRanges uses.
    /// </summary>
    protected void GetCodeSpaceBounds(RuleSetBase cmap, out uint min, out uint max)
    {
        if (cmap.CreateBuilder() == RuleSetBase.Builder2.ById)
        {
            ComputeMinMax(((ReferenceIndex)cmap.BuildParser()).indexById.Keys, out min, out max);
            return;
        }
        ComputeMinMax(((CodeMap2)cmap.BuildParser()).CodeToUnits.Keys, out min, out max);
    }

    /// <summary>
    /// With no codes, min stays uint.MaxValue and max stays 0, so min is greater than max.
    /// </summary>
    protected void ComputeMinMax(IEnumerable<uint> codes, out uint min, out uint max)
    {
        min = uint.MaxValue;
        max = 0u;
        foreach (uint code in codes)
        {
            min = code < min ? code : min;
            max = code > max ? code : max;
        }
    }

    /// <summary>
    /// For ById maps, the text is the formatted number from ToInt, and -1 gives empty text. For
    /// CodeMap2, no units gives -1 and empty text, and several units set isMultiple and join every
    /// unit. A single valid code point is converted by CharUtilities.ToSurrogatePair; any other
    /// single unit is formatted as a number. isMultiple can only become true on the CodeMap2 path.
    /// </summary>
    protected string GetCodeText(RuleSetBase cmap, uint code, out bool isMultiple, out int firstUnit)
    {
        isMultiple = false;
        if (cmap.CreateBuilder() == RuleSetBase.Builder2.ById)
        {
            firstUnit = (cmap.BuildParser() as ReferenceIndex).ToInt(code);
            if (firstUnit == -1)
            {
                return string.Empty;
            }
            return firstUnit.ToString(StringDecoder2.GetString(1580669079));
        }
        List<int> units = (cmap.BuildParser() as CodeMap2).GetUnits(code);
        if (units.Count == 0)
        {
            firstUnit = -1;
            return string.Empty;
        }
        firstUnit = units[0];
        if (units.Count > 1)
        {
            isMultiple = true;
            return JoinCodes(units);
        }
        if (CharUtilities.IsValidCodePoint(firstUnit))
        {
            return CharUtilities.ToSurrogatePair(firstUnit);
        }
        return units[0].ToString(StringDecoder2.GetString(1580669079));
    }

    /// <summary>
    /// Formats each unit with the same number format as GetCodeText and concatenates them with no
    /// separator; 10 is only the initial capacity.
    /// </summary>
    protected string JoinCodes(IEnumerable<int> units)
    {
        StringBuilder sb = new StringBuilder(10);
        foreach (int unit in units)
        {
            sb.Append(unit.ToString(StringDecoder2.GetString(1580669079)));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Performs the same lookup as GetCodeText but builds no text. It returns the first unit, or -1
    /// when there is none, and sets isMultiple when a CodeMap2 code has more than one unit.
    /// </summary>
    protected int GetFirstCode(RuleSetBase cmap, uint code, out bool isMultiple)
    {
        isMultiple = false;
        if (cmap.CreateBuilder() == RuleSetBase.Builder2.ById)
        {
            return (cmap.BuildParser() as ReferenceIndex).ToInt(code);
        }
        List<int> units = (cmap.BuildParser() as CodeMap2).GetUnits(code);
        if (units.Count == 0)
        {
            return -1;
        }
        if (units.Count > 1)
        {
            isMultiple = true;
        }
        return units[0];
    }

    /// <summary>
    /// Writes the single mappings first and then the runs, both split into blocks of at most 100
    /// entries.
    /// </summary>
    protected virtual byte[] EncodeRanges(RuleSetBase cmap, out int blockCount)
    {
        using (MemoryStream ms = new MemoryStream())
        using (StreamWriter writer = new StreamWriter(ms))
        {
            CodeMapping[] mappings;
            HexToken[] ranges = CollectRanges(cmap, out mappings);
            if (mappings.Length != 0)
            {
                WriteCharMappings(writer, mappings);
            }
            // The block count is length / 100 + 1, and the last block holds length % 100. For
            // example, 250 ranges give blocks of 100, 100 and 50, while 200 ranges or 0 ranges end
            // with a block whose count is 0.
            blockCount = ranges.Length / 100 + 1;
            int lastBlockSize = ranges.Length % 100;
            int index = 0;
            for (int block = 0; block < blockCount; block++)
            {
                int blockSize = block == blockCount - 1 ? lastBlockSize : 100;
                writer.Write(blockSize);
                writer.Write(StringDecoder2.GetString(1580706615));
                writer.WriteLine(StringDecoder2.GetString(1580232810));
                for (int i = 0; i < blockSize; i++)
                {
                    HexToken range = ranges[index++];
                    // Each line formats the token's HighWord and LowWord as numbers and appends
                    // its HexText.
                    writer.WriteLine(string.Format(StringDecoder2.GetString(1581183204), range.HighWord.ToString(StringDecoder2.GetString(1580669079)), range.LowWord.ToString(StringDecoder2.GetString(1580669079)), range.HexText));
                }
                writer.WriteLine(StringDecoder2.GetString(1580220449));
            }
            writer.Flush();
            ms.Seek(0L, SeekOrigin.Begin);
            return ms.ToArray();
        }
    }

    /// <summary>
    /// Appends one line per reader, writing the low and high bounds from CopyBounds as byte groups
    /// whose width comes from ReadInt. count returns how many readers were read; with no readers it
    /// is 0 and the string is empty.
    /// </summary>
    protected string FormatCodespaces(IEnumerable<IByteReader> readers, out int count)
    {
        StringBuilder sb = new StringBuilder(100);
        count = 0;
        ByteQuad2 low = default(ByteQuad2);
        ByteQuad2 high = default(ByteQuad2);
        foreach (IByteReader reader in readers)
        {
            sb.AppendLine();
            sb.Append(StringDecoder2.GetString(1580665401));
            reader.CopyBounds(ref low, ref high);
            int length = reader.ReadInt();
            AppendCodeBytes(sb, ref low, length);
            sb.Append(StringDecoder2.GetString(1580665401));
            AppendCodeBytes(sb, ref high, length);
            count = count + 1;
        }
        return sb.ToString();
    }

    /// <summary>
    /// Applies the same number format to the smallest and largest key from GetCodeSpaceBounds. An
    /// empty map therefore gives uint.MaxValue as min and 0 as max.
    /// </summary>
    protected virtual string GetCodeSpaceText(RuleSetBase cmap)
    {
        uint min, max;
        GetCodeSpaceBounds(cmap, out min, out max);
        return string.Format(StringDecoder2.GetString(1581183121), min.ToString(StringDecoder2.GetString(1580669079)), max.ToString(StringDecoder2.GetString(1580669079)));
    }

    /// <summary>
    /// Writes the first length bytes of the quad between angle brackets, each formatted by the same
    /// format string.
    /// </summary>
    protected void AppendCodeBytes(StringBuilder sb, ref ByteQuad2 bytes, int length)
    {
        sb.Append('<');
        for (int i = 0; i < length; i++)
        {
            sb.Append(bytes[i].ToString(StringDecoder2.GetString(1580466581)));
        }
        sb.Append('>');
    }

    /// <summary>
    /// Checks the four byte-width slots independently, counting each one and appending a line for
    /// it. Each slot's numbers use a format string of their own, and the first two slots use
    /// different ones.
    /// </summary>
    protected string DescribeRangeErrors(uint[] minimums, uint[] maximums, out uint errorCount)
    {
        StringBuilder sb = new StringBuilder(100);
        errorCount = 0u;
        // A slot is counted when its maximum plus 1 exceeds its minimum, for example min 0x100 and
        // max 0x1FF give 0x200 > 0x100. A maximum of uint.MaxValue wraps to 0, so that slot is
        // never counted.
        if (maximums[0] + 1u > minimums[0])
        {
            errorCount = errorCount + 1u;
            sb.AppendLine();
            sb.AppendFormat(StringDecoder2.GetString(1581183121), minimums[0].ToString(StringDecoder2.GetString(1580466581)), maximums[0].ToString(StringDecoder2.GetString(1580466581)));
        }
        if (maximums[1] + 1u > minimums[1])
        {
            errorCount = errorCount + 1u;
            sb.AppendLine();
            sb.AppendFormat(StringDecoder2.GetString(1581183121), minimums[1].ToString(StringDecoder2.GetString(1580669079)), maximums[1].ToString(StringDecoder2.GetString(1580669079)));
        }
        if (maximums[2] + 1u > minimums[2])
        {
            errorCount = errorCount + 1u;
            sb.AppendLine();
            sb.AppendFormat(StringDecoder2.GetString(1581183121), minimums[2].ToString(StringDecoder2.GetString(1580464440)), maximums[2].ToString(StringDecoder2.GetString(1580464440)));
        }
        if (maximums[3] + 1u > minimums[3])
        {
            errorCount = errorCount + 1u;
            sb.AppendLine();
            sb.AppendFormat(StringDecoder2.GetString(1581183121), minimums[3].ToString(StringDecoder2.GetString(1580464435)), maximums[3].ToString(StringDecoder2.GetString(1580464435)));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Splits the mappings into blocks with the same arithmetic as EncodeRanges, so an exact
    /// multiple of 100 also ends with a block whose count is 0.
    /// </summary>
    protected virtual void WriteCharMappings(StreamWriter writer, CodeMapping[] mappings)
    {
        int blockCount = mappings.Length / 100 + 1;
        int lastBlockSize = mappings.Length % 100;
        int index = 0;
        for (int block = 0; block < blockCount; block++)
        {
            int blockSize = block == blockCount - 1 ? lastBlockSize : 100;
            writer.Write(blockSize);
            writer.Write(StringDecoder2.GetString(1580706615));
            writer.WriteLine(StringDecoder2.GetString(1580232792));
            for (int i = 0; i < blockSize; i++)
            {
                CodeMapping mapping = mappings[index++];
                // Each line holds the formatted code followed by the joined text of its units.
                writer.WriteLine(string.Format(StringDecoder2.GetString(1581183121), mapping.Code.ToString(StringDecoder2.GetString(1580669079)), mapping.Text));
            }
            writer.WriteLine(StringDecoder2.GetString(1580668463));
        }
    }

    /// <summary>
    /// Holds one code whose text was built from several units, gathered by CollectRanges and
    /// written by WriteCharMappings.
    /// </summary>
    protected sealed class CodeMapping
    {
        public uint Code;
        public string Text;

        public CodeMapping(uint code, string text)
        {
            Code = code;
            Text = text;
        }
    }
}
