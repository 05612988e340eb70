/// <summary>
/// Shorthand for counting: it writes +1 or -1 to a value writer, or +1 to a metric writer.
/// </summary>
internal static class CounterExtensions
{
    public static void Increment(this ValueWriter3<int> writer)
    {
        writer.Write(1);
    }
    public static void Decrement(this ValueWriter3<int> writer)
    {
        writer.Write(-1);
    }
    public static void Increment(this MetricWriter<int> writer)
    {
        writer.Write(1);
    }
}
