internal static partial class MinimumUpdater {
    private static unsafe void UpdateMinimum(CellIndex row, CellIndex slot, CellIndex column, uint* minima) {
        // Row shifted left five bits plus column; row 2, column 3 gives 67.
        uint packed = ((uint)row << 5) + (uint)column;
        // Keeps the smallest packed value seen for this slot.
        minima[(uint)slot] = System.Math.Min(minima[(uint)slot], packed);
    }
}
