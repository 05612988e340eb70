/// <summary>
/// Counts chunks down from the starting count while adding up the amounts processed, and reports
/// the total to the optional callback once the count reaches zero.
/// </summary>
internal sealed class ChunkCounter {
    public LayoutCalculator2 Callback;
    public int RemainingChunks;
    private SlotTable5 slots;
    public int Processed;
    public int Total;
    public ChunkCounter(SlotTable5 slots, LayoutCalculator2 callback, int total, int chunks) {
        this.slots = slots;
        Callback = callback;
        Total = total;
        Processed = 0;
        RemainingChunks = chunks;
    }
    public bool IsLast() {
        return RemainingChunks == 1;
    }
    /// <summary>
    /// With two chunks, Advance(5) returns false and Advance(3) returns true after calling
    /// Arrange(8); further calls drive the count negative without calling the callback again.
    /// </summary>
    public bool Advance(int amount) {
        Processed += amount;
        RemainingChunks += -1;
        if (RemainingChunks == 0) {
            if (Callback != null) {
                Callback.Arrange(Processed);
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Clamped at zero, so processing more than Total gives 0 rather than a negative value.
    /// </summary>
    public int GetRemaining() {
        int remaining = Total - Processed;
        if (remaining > 0) {
            return remaining;
        }
        return 0;
    }
}
