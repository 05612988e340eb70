/*
 * Tests whether a byte sequence of one to four bytes, or an equal run of chars, falls inside sets
 * of inclusive per-byte ranges grouped by sequence length. AddRange sorts each begin/end pair into
 * the single, pair, triple or quad list according to its length. The Contains overloads then route
 * a query to the list for its length. A uint code is first split into its big-endian bytes.
 * FindMatchLength and SelectMode inspect which lists are non-empty to pick the shortest match
 * length and a MatchMode.
 */
using System;
using System.Collections.Generic;

internal abstract partial class Destination
{
    public sealed class QuadRange : PairRange
    {
        /// <summary>
        /// The first four arguments are the lower bounds for bytes 0 to 3 and the last four are the
        /// upper bounds, kept as two parallel arrays.
        /// </summary>
        public QuadRange(byte lbegin, byte ubegin, byte lpbegin, byte upbegin, byte rlend, byte relend, byte lrlend, byte rurlend)
        {
            this.LowerBounds = new byte[4];
            this.UpperBounds = new byte[4];
            this.LowerBounds[0] = lbegin;
            this.LowerBounds[1] = ubegin;
            this.LowerBounds[2] = lpbegin;
            this.LowerBounds[3] = upbegin;
            this.UpperBounds[0] = rlend;
            this.UpperBounds[1] = relend;
            this.UpperBounds[2] = lrlend;
            this.UpperBounds[3] = rurlend;
        }

        public override bool Contains(byte[] bytes, int lenth)
        {
            // A quad range only matches sequences of exactly four units, so a shorter or longer
            // run fails before any array is read.
            if (lenth != 4)
            {
                return false;
            }
            // Every byte must sit within its own inclusive bounds. For lower {0x81,0x30,0x81,0x30}
            // and upper {0xFE,0x39,0xFE,0x39}, the sequence {0x90,0x31,0x90,0x35} matches, but any
            // byte outside its pair fails.
            return bytes[0] >= this.LowerBounds[0] && bytes[0] <= this.UpperBounds[0] && bytes[1] >= this.LowerBounds[1] && bytes[1] <= this.UpperBounds[1] && bytes[2] >= this.LowerBounds[2] && bytes[2] <= this.UpperBounds[2] && bytes[3] >= this.LowerBounds[3] && bytes[3] <= this.UpperBounds[3];
        }

        public override bool Contains(char[] chars, int length)
        {
            if (length != 4)
            {
                return false;
            }
            // Chars are compared by numeric value against the byte bounds, so any char above 255
            // can never match.
            return chars[0] >= this.LowerBounds[0] && chars[0] <= this.UpperBounds[0] && chars[1] >= this.LowerBounds[1] && chars[1] <= this.UpperBounds[1] && chars[2] >= this.LowerBounds[2] && chars[2] <= this.UpperBounds[2] && chars[3] >= this.LowerBounds[3] && chars[3] <= this.UpperBounds[3];
        }
    }

    public sealed class SingleRange : IByteMatcher
    {
        /// <summary>
        /// Inclusive bounds: with lower 0x81 and upper 0x9F, both 0x81 and 0x9F match but 0xA0 does
        /// not.
        /// </summary>
        private byte lower;
        private byte upper;

        public SingleRange(byte lower, byte upper)
        {
            this.lower = lower;
            this.upper = upper;
        }

        public bool Contains(byte c)
        {
            return c >= this.lower && c <= this.upper;
        }

        public bool Contains(byte[] bytes, int lenth)
        {
            // Only a one-unit sequence can match a single range; the rest of the array is ignored.
            if (lenth != 1)
            {
                return false;
            }
            return bytes[0] >= this.lower && bytes[0] <= this.upper;
        }

        public bool EndsWith(byte[] bytes, int length)
        {
            // Only the first byte is tested; a zero length returns false rather than reading
            // bytes[0].
            if (length != 0)
            {
                return this.Contains(bytes[0]);
            }
            return false;
        }

        public int GetMatchCount()
        {
            // Always 1, the number of bound bytes this range writes in Replace.
            return 1;
        }

        public void Replace(byte[] start, byte[] end)
        {
            // Writes the bounds into the caller's arrays, which must hold at least one element
            // each.
            start[0] = this.lower;
            end[0] = this.upper;
        }

        public bool Contains(char c)
        {
            // Unlike the PairRange char overload, the char is compared without narrowing to a
            // byte.
            return c >= this.lower && c <= this.upper;
        }

        public bool Contains(char[] chars, int length)
        {
            if (length != 1)
            {
                return false;
            }
            return chars[0] >= this.lower && chars[0] <= this.upper;
        }
    }

    public sealed class TripleRange : PairRange
    {
        /// <summary>
        /// The first three arguments are the lower bounds for bytes 0 to 2 and the last three are
        /// the upper bounds.
        /// </summary>
        public TripleRange(byte lbegin, byte ubegin, byte lpbegin, byte rlend, byte relend, byte lrlend)
        {
            this.LowerBounds = new byte[3];
            this.UpperBounds = new byte[3];
            this.LowerBounds[0] = lbegin;
            this.LowerBounds[1] = ubegin;
            this.LowerBounds[2] = lpbegin;
            this.UpperBounds[0] = rlend;
            this.UpperBounds[1] = relend;
            this.UpperBounds[2] = lrlend;
        }

        public override bool Contains(byte[] bytes, int lenth)
        {
            // A triple range requires exactly three units; anything else is rejected before
            // indexing.
            if (lenth != 3)
            {
                return false;
            }
            return bytes[0] >= this.LowerBounds[0] && bytes[0] <= this.UpperBounds[0] && bytes[1] >= this.LowerBounds[1] && bytes[1] <= this.UpperBounds[1] && bytes[2] >= this.LowerBounds[2] && bytes[2] <= this.UpperBounds[2];
        }

        public override bool Contains(char[] chars, int length)
        {
            if (length != 3)
            {
                return false;
            }
            return chars[0] >= this.LowerBounds[0] && chars[0] <= this.UpperBounds[0] && chars[1] >= this.LowerBounds[1] && chars[1] <= this.UpperBounds[1] && chars[2] >= this.LowerBounds[2] && chars[2] <= this.UpperBounds[2];
        }
    }

    public partial class PairRange : IByteMatcher
    {
        /// <summary>
        /// Parallel arrays: index i holds the inclusive lower and upper bound for byte i, and their
        /// length is the sequence length this range matches.
        /// </summary>
        protected byte[] LowerBounds;
        protected byte[] UpperBounds;

        public PairRange(byte lbegin, byte ubegin, byte rlend, byte relend)
        {
            this.LowerBounds = new byte[2];
            this.UpperBounds = new byte[2];
            this.LowerBounds[0] = lbegin;
            this.LowerBounds[1] = ubegin;
            this.UpperBounds[0] = rlend;
            this.UpperBounds[1] = relend;
        }

        public bool Contains(byte c)
        {
            // Only byte 0 is tested against its bounds, so this answers whether c could start a
            // sequence of this range, for derived ranges too.
            return c >= this.LowerBounds[0] && c <= this.UpperBounds[0];
        }

        public virtual bool Contains(byte[] bytes, int lenth)
        {
            if (lenth != 2)
            {
                return false;
            }
            return bytes[0] >= this.LowerBounds[0] && bytes[0] <= this.UpperBounds[0] && bytes[1] >= this.LowerBounds[1] && bytes[1] <= this.UpperBounds[1];
        }

        public bool EndsWith(byte[] bytes, int length)
        {
            // Checks at most as many bytes as the range has bounds. With length 1 only the first
            // byte is tested, and length 0 returns true because the loop never runs.
            int num = ((length > this.LowerBounds.Length) ? this.LowerBounds.Length : length);
            for (int i = 0; i < num; i++)
            {
                if (bytes[i] < this.LowerBounds[i] || bytes[i] > this.UpperBounds[i])
                {
                    return false;
                }
            }
            return true;
        }

        public int GetMatchCount()
        {
            // The bounds array length, so 2 here, 3 for a TripleRange and 4 for a QuadRange.
            return this.LowerBounds.Length;
        }

        public void Replace(byte[] start, byte[] end)
        {
            // The target arrays must be at least GetMatchCount long, or indexing throws.
            for (int i = 0; i < this.LowerBounds.Length; i++)
            {
                start[i] = this.LowerBounds[i];
                end[i] = this.UpperBounds[i];
            }
        }

        public bool Contains(char c)
        {
            // The cast keeps only the low 8 bits, so (char)0x141 is tested as 0x41.
            return this.Contains((byte)c);
        }

        public virtual bool Contains(char[] chars, int length)
        {
            if (length != 2)
            {
                return false;
            }
            return chars[0] >= this.LowerBounds[0] && chars[0] <= this.UpperBounds[0] && chars[1] >= this.LowerBounds[1] && chars[1] <= this.UpperBounds[1];
        }
    }
}

internal abstract partial class Destination
{
    protected string Label;
    protected bool IsInverted;
    protected ByteSource Source;
    protected IFieldCollection Sink;
    protected List<IByteMatcher> Ranges;

    public abstract ISlotTable CreateDecoder();
    public abstract MatcherBuilder CreateEncoder();

    /// <summary>
    /// Each list holds ranges of one sequence length; AddRange fills them and the getters below
    /// return the lists themselves, so changes through them affect later checks.
    /// </summary>
    protected List<SingleRange> SingleRanges = new List<SingleRange>();
    protected List<PairRange> PairRanges = new List<PairRange>();
    protected List<TripleRange> TripleRanges = new List<TripleRange>();
    protected List<QuadRange> QuadRanges = new List<QuadRange>();
    /// <summary>
    /// Stays Mixed until SelectMode or SetMode changes it.
    /// </summary>
    protected MatchMode Mode = MatchMode.Mixed;

    protected Destination()
    {
    }

    public IFieldCollection GetSink()
    {
        return Sink;
    }

    public void SetSink(IFieldCollection sink)
    {
        Sink = sink;
    }

    public string GetLabel()
    {
        return Label;
    }

    public void SetLabel(string label)
    {
        Label = label;
    }

    public bool GetIsInverted()
    {
        return IsInverted;
    }

    public void SetIsInverted(bool isInverted)
    {
        IsInverted = isInverted;
    }

    public ByteSource GetSource()
    {
        return Source;
    }

    public void SetSource(ByteSource source)
    {
        Source = source;
    }

    public List<SingleRange> GetSingleRanges()
    {
        return SingleRanges;
    }

    public List<PairRange> GetPairRanges()
    {
        return PairRanges;
    }

    public List<TripleRange> GetTripleRanges()
    {
        return TripleRanges;
    }

    public List<QuadRange> GetQuadRanges()
    {
        return QuadRanges;
    }

    public MatchMode GetMode()
    {
        return Mode;
    }

    public void SetMode(MatchMode mode)
    {
        Mode = mode;
    }

    public virtual void AddRange(byte[] begin, byte[] end)
    {
        // Dispatches on begin's length only; end is expected to be at least as long. Lengths 0 or
        // above 4 are dropped silently, and an identical range added twice is stored twice.
        switch (begin.Length)
        {
            default:
                return;
            case 1:
                SingleRanges.Add(new SingleRange(begin[0], end[0]));
                return;
            case 2:
                PairRanges.Add(new PairRange(begin[0], begin[1], end[0], end[1]));
                return;
            case 3:
                TripleRanges.Add(new TripleRange(begin[0], begin[1], begin[2], end[0], end[1], end[2]));
                return;
            case 4:
                QuadRanges.Add(new QuadRange(begin[0], begin[1], begin[2], begin[3], end[0], end[1], end[2], end[3]));
                return;
        }
    }

    public virtual bool ContainsChar(char c)
    {
        // With no single ranges every one-byte value is rejected.
        if (SingleRanges.Count == 0)
        {
            return false;
        }
        foreach (var item in SingleRanges)
        {
            if (item.Contains(c))
            {
                return true;
            }
        }
        return false;
    }

    public virtual bool Contains(char[] chars, int length)
    {
        // One unit goes to the single-range list; two to four units go to ContainsMultiByte; other
        // lengths never match.
        switch (length)
        {
            case 1:
                return ContainsChar(chars[0]);
            case 2:
            case 3:
            case 4:
                return ContainsMultiByte(chars, length);
            default:
                return false;
        }
    }

    public virtual bool Contains(uint c)
    {
        // When cds.assx accepts the code, it is treated as one byte and checked only against the
        // single ranges, keeping only its low 8 bits in the cast below.
        if (cds.assx(c))
        {
            if (SingleRanges.Count == 0)
            {
                return false;
            }
            foreach (var item in SingleRanges)
            {
                if (item.Contains((byte)c))
                {
                    return true;
                }
            }
            return false;
        }
        // The code is split into bytes from the most significant one, with at least two bytes,
        // so 0x8140 becomes {0x81, 0x40}.
        int length = c > 0xFFFFFF ? 4 : (c > 0xFFFF ? 3 : 2);
        byte[] bytes = new byte[length];
        for (int i = 0; i < length; i++)
        {
            bytes[i] = (byte)(c >> (8 * (length - 1 - i)));
        }
        return ContainsMultiByte(bytes, bytes.Length);
    }

    public bool ContainsChar(byte c)
    {
        // Widening to char keeps the value, so SingleRange compares the same number as the byte.
        return ContainsChar((char)c);
    }

    public virtual bool Contains(byte[] bytes, int length)
    {
        // Uses the same length routing as the char overload, so bytes and chars follow the same
        // rules.
        switch (length)
        {
            case 1:
                return ContainsChar(bytes[0]);
            case 2:
            case 3:
            case 4:
                return ContainsMultiByte(bytes, length);
            default:
                return false;
        }
    }

    public virtual uint FindMatchLength()
    {
        // Returns the shortest length from 1 to 4 that has ranges. With only pair and quad ranges
        // it returns 2, and with none at all it still returns 1.
        for (int i = 1; i < 5; i++)
        {
            if (HasRangesOfLength(i))
            {
                return (uint)i;
            }
        }
        return 1u;
    }

    public void SelectMode()
    {
        // Only lengths 1 and 2 are examined. Singles alone give SingleByte, singles plus any
        // longer ranges give Mixed, and pairs with no singles, triples or quads give DoubleByte.
        // If only triple or quad ranges exist, or none, the loop ends and Mode falls back to
        // Mixed.
        for (int i = 1; i < 3; i++)
        {
            if (HasRangesOfLength(i))
            {
                Mode = (HasLongerMatch(i) ? MatchMode.Mixed : ((i == 1) ? MatchMode.SingleByte : MatchMode.DoubleByte));
                return;
            }
        }
        Mode = MatchMode.Mixed;
    }

    protected bool MatchAny<RangeType>(byte[] bytes, int length, IEnumerable<RangeType> ranges) where RangeType : IByteMatcher
    {
        // Returns true at the first range that accepts the sequence; an empty collection gives
        // false.
        foreach (RangeType rangeType in ranges)
        {
            if (rangeType.Contains(bytes, length))
            {
                bool result = true;
                return result;
            }
        }
        return false;
    }

    protected bool MatchAny<RangeType>(char[] chars, int length, IEnumerable<RangeType> ranges) where RangeType : IByteMatcher
    {
        // Same first-hit search as the byte overload, using each range's char comparison.
        foreach (RangeType rangeType in ranges)
        {
            if (rangeType.Contains(chars, length))
            {
                bool result = true;
                return result;
            }
        }
        return false;
    }

    protected bool MatchAnyByte<RangeType>(byte value, IEnumerable<RangeType> ranges) where RangeType : IByteMatcher
    {
        // Tests only the single-byte Contains, which for pair-based ranges checks byte 0 against
        // its bounds.
        foreach (RangeType rangeType in ranges)
        {
            if (rangeType.Contains(value))
            {
                bool result = true;
                return result;
            }
        }
        return false;
    }

    protected bool HasLongerMatch(int length)
    {
        // Looks for any non-empty list longer than length, up to 4; for length 4 or more the loop
        // never runs and the result is false.
        for (int n = length + 1; n < 5; ++n)
        {
            if (HasRangesOfLength(n))
            {
                return true;
            }
        }
        return false;
    }

    protected virtual bool HasRangesOfLength(int i)
    {
        // Maps a sequence length to its range list; lengths outside 1 to 4 always report no
        // ranges.
        switch (i)
        {
            case 1:
                return SingleRanges.Count != 0;
            case 2:
                return PairRanges.Count != 0;
            case 3:
                return TripleRanges.Count != 0;
            case 4:
                return QuadRanges.Count != 0;
            default:
                return false;
        }
    }
}
