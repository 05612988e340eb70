/// <summary>
/// Holds seven public unsigned integer counters as plain fields, and its constructor sets every one
/// of them to zero.
/// </summary>
internal sealed class Counters
{
    public uint Counter1;

    public uint Counter2;

    public uint Counter3;

    public uint Counter4;

    public uint Counter5;

    public uint Counter6;

    public uint Counter7;

    public Counters()
    {
        Counter1 = 0u;
        Counter2 = 0u;
        Counter3 = 0u;
        Counter4 = 0u;
        Counter5 = 0u;
        Counter6 = 0u;
        Counter7 = 0u;
    }
}
