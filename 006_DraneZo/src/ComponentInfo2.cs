/// <summary>
/// Holds five public counters for reads, writes, errors, flushes and resets, all starting at zero.
/// </summary>
internal sealed class ComponentInfo2
{
    public int reads;

    public int writes;

    public int errors;

    public int flushes;

    public int resets;

    public ComponentInfo2()
    {
        reads = 0;
        writes = 0;
        errors = 0;
        flushes = 0;
        resets = 0;
    }
}
