internal sealed partial class HuffmanCodeTable
{
    /// <summary>
    /// This array is the one passed to the array constructor, not a copy. RebuildCodes writes new
    /// codes into these entries in place.
    /// </summary>
    internal CodeEntry[] Entries;

    /// <summary>
    /// Keeps the caller's array itself, so later changes to that array show up here. Every static
    /// table below is built through this constructor.
    /// </summary>
    internal HuffmanCodeTable(CodeEntry[] values)
    {
        Entries = values;
    }

    /// <summary>
    /// Copies the list items into a new array, so later adds or removes on the list do not affect
    /// the table. The CodeEntry objects themselves are still shared.
    /// </summary>
    internal HuffmanCodeTable(System.Collections.Generic.List<CodeEntry> values)
    {
        Entries = new CodeEntry[values.Count];
        for (int i = 0; i < values.Count; i++)
        {
            Entries[i] = values[i];
        }
    }

    /// <summary>
    /// Each entry is a base value, a prefix length, a range length and a code. Each base is the
    /// previous base plus 2 to the previous range length: 0 + 2^4 = 16, 16 + 2^8 = 272, 272 + 2^16
    /// = 65808. The codes 0, 2, 6, 7 are exactly what ComputeCanonicalCodes yields for lengths 1,
    /// 2, 3, 3.
    /// </summary>
    internal static readonly HuffmanCodeTable FixedBaseTable = new HuffmanCodeTable(new CodeEntry[] {
        new CodeEntry(0, 1, 4, 0),
        new CodeEntry(16, 2, 8, 2),
        new CodeEntry(272, 3, 16, 6),
        new CodeEntry(65808, 3, 32, 7) });

    /// <summary>
    /// Bases again follow the previous range: 3 + 2^3 = 11 and 11 + 2^6 = 75. Lengths 1 through 6
    /// carry codes 0, 2, 6, 14, 30, 62, which are a run of one bits closed by a zero.
    /// </summary>
    internal static readonly HuffmanCodeTable FixedLiteralTable = new HuffmanCodeTable(new CodeEntry[] {
        new CodeEntry(0, 1, 0, 0),
        new CodeEntry(1, 2, 0, 2),
        new CodeEntry(2, 3, 0, 6),
        new CodeEntry(3, 4, 3, 14),
        new CodeEntry(11, 5, 6, 30),
        new CodeEntry(75, 6, 32, 62),
        new CodeEntry(6, 63) });

    /// <summary>
    /// Entries are not sorted by prefix length here. The two length-8 entries hold codes 254 and
    /// 255, and the second is marked OutOfBand through the five-argument constructor.
    /// </summary>
    internal static readonly HuffmanCodeTable DynamicLiteralTable = new HuffmanCodeTable(new CodeEntry[] {
        new CodeEntry(-256, 8, 8, 254),
        new CodeEntry(0, 1, 0, 0),
        new CodeEntry(1, 2, 0, 2),
        new CodeEntry(2, 3, 0, 6),
        new CodeEntry(3, 4, 3, 14),
        new CodeEntry(11, 5, 6, 30),
        new CodeEntry(EntryKind.OutOfBand, -257, 8, 32, 255),
        new CodeEntry(75, 7, 32, 126),
        new CodeEntry(6, 62) });

    /// <summary>
    /// Starts at base 1 rather than 0. Its last two entries share length 5, with codes 30 and 31,
    /// instead of growing a longer prefix.
    /// </summary>
    internal static readonly HuffmanCodeTable DistanceCodeTable = new HuffmanCodeTable(new CodeEntry[] {
        new CodeEntry(1, 1, 0, 0),
        new CodeEntry(2, 2, 0, 2),
        new CodeEntry(3, 3, 0, 6),
        new CodeEntry(4, 4, 3, 14),
        new CodeEntry(12, 5, 6, 30),
        new CodeEntry(76, 5, 32, 31) });

    /// <summary>
    /// Uses the same positive bases as DistanceCodeTable, plus a negative-base entry and an
    /// OutOfBand entry that take the length-7 codes 126 and 127.
    /// </summary>
    internal static readonly HuffmanCodeTable DynamicDistanceTable = new HuffmanCodeTable(new CodeEntry[] {
        new CodeEntry(-255, 7, 8, 126),
        new CodeEntry(1, 1, 0, 0),
        new CodeEntry(2, 2, 0, 2),
        new CodeEntry(3, 3, 0, 6),
        new CodeEntry(4, 4, 3, 14),
        new CodeEntry(12, 5, 6, 30),
        new CodeEntry(EntryKind.OutOfBand, -256, 7, 32, 127),
        new CodeEntry(76, 6, 32, 62) });

    /// <summary>
    /// Negative bases also step by their range: -2048 + 2^10 = -1024, and so on up to -32 + 2^5 =
    /// 0. The OutOfBand base -2049 sits one below the lowest base.
    /// </summary>
    internal static readonly HuffmanCodeTable LengthSymbolTable = new HuffmanCodeTable(new CodeEntry[] {
        new CodeEntry(-2048, 5, 10, 28),
        new CodeEntry(-1024, 4, 9, 8),
        new CodeEntry(-512, 4, 8, 9),
        new CodeEntry(-256, 4, 7, 10),
        new CodeEntry(-128, 5, 6, 29),
        new CodeEntry(-64, 5, 5, 30),
        new CodeEntry(-32, 4, 5, 11),
        new CodeEntry(0, 2, 7, 0),
        new CodeEntry(128, 3, 7, 2),
        new CodeEntry(256, 3, 8, 3),
        new CodeEntry(512, 4, 9, 12),
        new CodeEntry(1024, 4, 10, 13),
        new CodeEntry(EntryKind.OutOfBand, -2049, 6, 32, 62),
        new CodeEntry(2048, 6, 32, 63) });

    /// <summary>
    /// The entry for base 0 is followed by base 32 = 0 + 2^5. The OutOfBand base -1025 is one below
    /// the lowest base, -1024.
    /// </summary>
    internal static readonly HuffmanCodeTable DistanceSymbolTable = new HuffmanCodeTable(new CodeEntry[] {
        new CodeEntry(-1024, 4, 9, 8),
        new CodeEntry(-512, 3, 8, 0),
        new CodeEntry(-256, 4, 7, 9),
        new CodeEntry(-128, 5, 6, 26),
        new CodeEntry(-64, 5, 5, 27),
        new CodeEntry(-32, 4, 5, 10),
        new CodeEntry(0, 4, 5, 11),
        new CodeEntry(32, 5, 5, 28),
        new CodeEntry(64, 5, 6, 29),
        new CodeEntry(128, 4, 7, 12),
        new CodeEntry(256, 3, 8, 1),
        new CodeEntry(512, 3, 9, 2),
        new CodeEntry(1024, 3, 10, 3),
        new CodeEntry(EntryKind.OutOfBand, -1025, 5, 32, 30),
        new CodeEntry(2048, 5, 32, 31) });

    /// <summary>
    /// Prefix lengths run up to 9, and codes do not follow base order. For example, base -15 takes
    /// 252 at length 8, while base -7 takes 508 at length 9.
    /// </summary>
    internal static readonly HuffmanCodeTable ChunkBitsTable = new HuffmanCodeTable(new CodeEntry[] {
        new CodeEntry(-15, 8, 3, 252),
        new CodeEntry(-7, 9, 1, 508),
        new CodeEntry(-5, 8, 1, 253),
        new CodeEntry(-3, 9, 0, 509),
        new CodeEntry(-2, 7, 0, 124),
        new CodeEntry(-1, 4, 0, 10),
        new CodeEntry(0, 2, 1, 0),
        new CodeEntry(2, 5, 0, 26),
        new CodeEntry(3, 6, 0, 58),
        new CodeEntry(4, 3, 4, 4),
        new CodeEntry(20, 6, 1, 59),
        new CodeEntry(22, 4, 4, 11),
        new CodeEntry(38, 4, 5, 12),
        new CodeEntry(70, 5, 6, 27),
        new CodeEntry(134, 5, 7, 28),
        new CodeEntry(262, 6, 7, 60),
        new CodeEntry(390, 7, 8, 125),
        new CodeEntry(646, 6, 10, 61),
        new CodeEntry(EntryKind.OutOfBand, -16, 9, 32, 510),
        new CodeEntry(1670, 9, 32, 511),
        new CodeEntry(2, 1) });

    /// <summary>
    /// Has one entry more than ChunkBitsTable. The single length-2 code there becomes two length-3
    /// codes here, 2 and 3, for bases -1 and 1.
    /// </summary>
    internal static readonly HuffmanCodeTable ChunkBitsWideTable = new HuffmanCodeTable(new CodeEntry[] {
        new CodeEntry(-31, 8, 4, 252),
        new CodeEntry(-15, 9, 2, 508),
        new CodeEntry(-11, 8, 2, 253),
        new CodeEntry(-7, 9, 1, 509),
        new CodeEntry(-5, 7, 1, 124),
        new CodeEntry(-3, 4, 1, 10),
        new CodeEntry(-1, 3, 1, 2),
        new CodeEntry(1, 3, 1, 3),
        new CodeEntry(3, 5, 1, 26),
        new CodeEntry(5, 6, 1, 58),
        new CodeEntry(7, 3, 5, 4),
        new CodeEntry(39, 6, 2, 59),
        new CodeEntry(43, 4, 5, 11),
        new CodeEntry(75, 4, 6, 12),
        new CodeEntry(139, 5, 7, 27),
        new CodeEntry(267, 5, 8, 28),
        new CodeEntry(523, 6, 8, 60),
        new CodeEntry(779, 7, 9, 125),
        new CodeEntry(1291, 6, 11, 61),
        new CodeEntry(EntryKind.OutOfBand, -32, 9, 32, 510),
        new CodeEntry(3339, 9, 32, 511),
        new CodeEntry(2, 0) });

    /// <summary>
    /// Two entries share prefix length 2, with codes 0 and 1: base -2 with 2 range bits and base 6
    /// with 6 range bits. Here -2 + 2^2 = 2 matches the next base.
    /// </summary>
    internal static readonly HuffmanCodeTable ChunkExtraTable = new HuffmanCodeTable(new CodeEntry[] {
        new CodeEntry(-21, 7, 4, 122),
        new CodeEntry(-5, 8, 0, 252),
        new CodeEntry(-4, 7, 0, 123),
        new CodeEntry(-3, 5, 0, 24),
        new CodeEntry(-2, 2, 2, 0),
        new CodeEntry(2, 5, 0, 25),
        new CodeEntry(3, 6, 0, 54),
        new CodeEntry(4, 7, 0, 124),
        new CodeEntry(5, 8, 0, 253),
        new CodeEntry(6, 2, 6, 1),
        new CodeEntry(70, 5, 5, 26),
        new CodeEntry(102, 6, 5, 55),
        new CodeEntry(134, 6, 6, 56),
        new CodeEntry(198, 6, 7, 57),
        new CodeEntry(326, 6, 8, 58),
        new CodeEntry(582, 6, 9, 59),
        new CodeEntry(1094, 6, 10, 60),
        new CodeEntry(2118, 7, 11, 125),
        new CodeEntry(EntryKind.OutOfBand, -22, 8, 32, 254),
        new CodeEntry(4166, 8, 32, 255),
        new CodeEntry(2, 2) });

    /// <summary>
    /// Has no OutOfBand entry. All bases are positive and chain upward from 1, for example 45 + 2^5
    /// = 77, and the last entry has range length 32.
    /// </summary>
    internal static readonly HuffmanCodeTable SmallRunTable = new HuffmanCodeTable(new CodeEntry[] {
        new CodeEntry(1, 1, 0, 0),
        new CodeEntry(2, 2, 1, 2),
        new CodeEntry(4, 4, 0, 12),
        new CodeEntry(5, 4, 1, 13),
        new CodeEntry(7, 5, 1, 28),
        new CodeEntry(9, 5, 2, 29),
        new CodeEntry(13, 6, 2, 60),
        new CodeEntry(17, 7, 2, 122),
        new CodeEntry(21, 7, 3, 123),
        new CodeEntry(29, 7, 4, 124),
        new CodeEntry(45, 7, 5, 125),
        new CodeEntry(77, 7, 6, 126),
        new CodeEntry(141, 7, 32, 127) });

    /// <summary>
    /// Also positive-only. Its longest prefix is 8 bits, used by codes 254 and 255.
    /// </summary>
    internal static readonly HuffmanCodeTable RunTable = new HuffmanCodeTable(new CodeEntry[] {
        new CodeEntry(1, 1, 0, 0),
        new CodeEntry(2, 2, 0, 2),
        new CodeEntry(3, 3, 1, 6),
        new CodeEntry(5, 5, 0, 28),
        new CodeEntry(6, 5, 1, 29),
        new CodeEntry(8, 6, 1, 60),
        new CodeEntry(10, 7, 0, 122),
        new CodeEntry(11, 7, 1, 123),
        new CodeEntry(13, 7, 2, 124),
        new CodeEntry(17, 7, 3, 125),
        new CodeEntry(25, 7, 4, 126),
        new CodeEntry(41, 8, 5, 254),
        new CodeEntry(73, 8, 32, 255) });

    /// <summary>
    /// Not sorted by prefix length: base 7 holds the 3-bit code 5 after longer codes. Lookups
    /// therefore go by length and code, as FindEntry does, not by position.
    /// </summary>
    internal static readonly HuffmanCodeTable RunWideTable = new HuffmanCodeTable(new CodeEntry[] {
        new CodeEntry(1, 1, 0, 0),
        new CodeEntry(2, 3, 0, 4),
        new CodeEntry(3, 4, 0, 12),
        new CodeEntry(4, 5, 0, 28),
        new CodeEntry(5, 4, 1, 13),
        new CodeEntry(7, 3, 3, 5),
        new CodeEntry(15, 6, 1, 58),
        new CodeEntry(17, 6, 2, 59),
        new CodeEntry(21, 6, 3, 60),
        new CodeEntry(29, 6, 4, 61),
        new CodeEntry(45, 6, 5, 62),
        new CodeEntry(77, 7, 6, 126),
        new CodeEntry(141, 7, 32, 127) });

    /// <summary>
    /// Five entries with range length 0. Base 0 has the one-bit code 0, while -2, -1, 1 and 2 share
    /// length 3 with codes 4 to 7.
    /// </summary>
    internal static readonly HuffmanCodeTable SignedDeltaTable = new HuffmanCodeTable(new CodeEntry[] {
        new CodeEntry(-2, 3, 0, 4),
        new CodeEntry(-1, 3, 0, 5),
        new CodeEntry(0, 1, 0, 0),
        new CodeEntry(1, 3, 0, 6),
        new CodeEntry(2, 3, 0, 7) });

    /// <summary>
    /// Symmetric around 0. The OutOfBand base -25 sits just below -24, and the top base is 25 = 9 +
    /// 2^4.
    /// </summary>
    internal static readonly HuffmanCodeTable SignedStepTable = new HuffmanCodeTable(new CodeEntry[] {
        new CodeEntry(-24, 7, 4, 124),
        new CodeEntry(-8, 6, 2, 60),
        new CodeEntry(-4, 5, 1, 28),
        new CodeEntry(-2, 4, 0, 12),
        new CodeEntry(-1, 3, 0, 4),
        new CodeEntry(0, 1, 0, 0),
        new CodeEntry(1, 3, 0, 5),
        new CodeEntry(2, 4, 0, 13),
        new CodeEntry(3, 5, 1, 29),
        new CodeEntry(5, 6, 2, 61),
        new CodeEntry(9, 7, 4, 125),
        new CodeEntry(EntryKind.OutOfBand, -25, 7, 32, 126),
        new CodeEntry(25, 7, 32, 127) });

    /// <summary>
    /// Recomputes every code from the prefix lengths alone and overwrites the stored codes in
    /// place. Called on a static table, this changes the one shared instance for every user. Array
    /// order decides which entry gets the lower code within a length.
    /// </summary>
    internal void RebuildCodes()
    {
        uint[] lengths = new uint[Entries.Length];
        int i;
        for (i = 0; i < lengths.Length; i++)
        {
            lengths[i] = Entries[i].GetLength();
        }
        uint[] codes = ComputeCanonicalCodes(lengths);
        for (int j = 0; j < lengths.Length; j++)
        {
            Entries[j].SetCode(codes[j]);
        }
    }

    /// <summary>
    /// Linear scan that returns the first entry whose prefix length and code both match, or null.
    /// On FixedBaseTable, FindEntry(2, 2) gives the base-16 entry, while FindEntry(1, 2) gives null
    /// because code 2 exists only at length 2.
    /// </summary>
    public CodeEntry FindEntry(int bits, uint code)
    {
        foreach (CodeEntry r in Entries)
        {
            if (r.GetLength() == bits)
            {
                if (r.GetCode() == code)
                {
                    return r;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Will construct an array of same size as given array with a 'encoded' value
    /// </summary>
    /// <param name="arr"></param>
    /// <returns></returns>
    public static uint[] ComputeCanonicalCodes(uint[] arr)
    {
        // Lengths index countHist directly, so each length must be below arr.Length, which is 4
        // for [1, 2, 3, 3].
        int N = arr.Length;
        // Entries of length 0 are never visited below and keep code 0.
        uint[] l = new uint[N];

        uint[] countHist = new uint[N];
        foreach (uint val in arr)
        {
            int val_int = (int)val;
            countHist[val_int]++;
        }

        int maxBitsUsed;
        {
            // Record histogram of how many occurences of codes there are for each length
            int maxBitsHist = 0;
            for (var i = 0; i < countHist.Length; ++i)
            {
                // The largest length that occurs is the number of bits needed to
                // decode the Huffman encoded data.
                if (countHist[i] > 0)
                {
                    maxBitsHist = i;
                }
            }

            maxBitsUsed = maxBitsHist;
        }

        int currIndex = 1;

        // The first Huffman code for the given number of bits
        uint[] nnHist = new uint[N];
        // With an empty arr this index is out of range, and IndexOutOfRangeException is thrown.
        nnHist[0] = 0;
        // Length-0 entries are dropped from the count, so they take no code space.
        countHist[0] = 0;
        // Trace for [1, 2, 3, 3]: the start for length 1 is (0 + 0) << 1 = 0, for length 2 it is
        // (0 + 1) << 1 = 2, and for length 3 it is (2 + 1) << 1 = 6. That gives codes 0, 2, 6, 7.
        for (; currIndex <= maxBitsUsed; ++currIndex)
        {
            // Move histogram on by doubling + count from above
            nnHist[currIndex] = (nnHist[currIndex - 1] + countHist[currIndex - 1]) << 1;

            // Generate Huffman values
            var incr = nnHist[currIndex];
            // Every entry is scanned once per length, so within one length the codes rise in array
            // order.
            for (var i = 0; i < N; ++i)
            {
                // For the current number of bits, record the value
                if (arr[i] == currIndex)
                {
                    l[i] = incr;
                    incr++;
                }
            }
        }
        return l;
    }

    internal sealed partial class CodeEntry
    {
        private int baseValue;
        /// <summary>
        /// The number of code bits. RebuildCodes and FindEntry read it through GetLength.
        /// </summary>
        private uint prefixLength;
        private int rangeLength;
        /// <summary>
        /// The only field changed after construction, through SetCode from RebuildCodes.
        /// </summary>
        private uint code;
        /// <summary>
        /// The four-argument constructor leaves this at EntryKind's default. Only the five-argument
        /// constructor sets it, as the OutOfBand entries do.
        /// </summary>
        private EntryKind kind;

        internal CodeEntry(int baseValue, uint prefixLength, int rangeLength, uint code)
        {
            this.baseValue = baseValue;
            this.prefixLength = prefixLength;
            this.rangeLength = rangeLength;
            this.code = code;
        }

        /// <summary>
        /// Chains to the four-argument constructor first, then records the kind.
        /// </summary>
        internal CodeEntry(EntryKind type, int baseValue, uint prefixLength, int rangeLength, uint code)
            : this(baseValue, prefixLength, rangeLength, code)
        {
            kind = type;
        }

        public uint GetLength()
        {
            return prefixLength;
        }

        public uint GetCode()
        {
            return code;
        }

        public void SetCode(uint value)
        {
            code = value;
        }

        public EntryKind GetKind()
        {
            return kind;
        }

        public int GetBase()
        {
            return baseValue;
        }

        /// <summary>
        /// Returns rangeLength, the third constructor argument.
        /// </summary>
        public int GetExtraBits()
        {
            return rangeLength;
        }
    }
}
