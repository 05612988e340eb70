/// <summary>
/// Finds the smallest Depth for which Capacity = 8^Depth reaches size, then numbers four symbols
/// after 256 + 8 × Depth; size 100 gives Depth 3, Capacity 512, SymbolBase 280 and SymbolTotal 283.
/// </summary>
internal sealed class BufferLayout
{
    public int SymbolBase;

    public int SymbolEnd;

    public int SymbolRepeat;

    public int Capacity;

    public int SymbolTotal;

    public int Depth;

    public BufferLayout(int size)
    {
        Depth = 1;
        Capacity = 1 + (1 << 3 * Depth) - 1;
        while (Capacity < size)
        {
            Depth++;
            Capacity = 1 + (1 << 3 * Depth) - 1;
        }

        SymbolBase = 256 + 8 * Depth;
        SymbolEnd = SymbolBase + 1;
        SymbolRepeat = SymbolEnd + 1;
        SymbolTotal = SymbolRepeat + 1;
    }
}
