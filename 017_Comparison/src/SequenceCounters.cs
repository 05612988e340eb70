/// <summary>
/// Holds two private static volatile int counters that only this class can reach.
/// </summary>
internal static class SequenceCounters {
    private static volatile int firstCounter;
    
    private static volatile int secondCounter;
}
