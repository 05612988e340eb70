    /// <summary>
    /// Holds one table's symbol and offset arrays with its minimum, maximum and table bit widths,
    /// all stored as the constructor receives them with no copying. The static fields are shared by
    /// all instances, and nothing here assigns them.
    /// </summary>
    internal sealed class CodeTable6
    {
        internal static short[] lengths;
        internal static short[] codes;
        internal static CodeTable6 fixedTable;
        internal static CodeTable6 dynamicTable;
        internal static CodeTable6 emptyTable;

        internal short[] symbols;
        internal int[] offsets;

        internal int minBits;
        internal int maxBits;
        internal int tableBits;

        internal CodeTable6(short[] symbols, int[] offsets, int minBits, int maxBits, int tableBits)
        {
            this.symbols = symbols;
            this.offsets = offsets;
            this.minBits = minBits;
            this.maxBits = maxBits;
            this.tableBits = tableBits;
        }
    }
