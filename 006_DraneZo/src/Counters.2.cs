/// <summary>
/// Six mutable integer tallies held as public fields, all zero when created.
/// </summary>
internal sealed class Counters {
    public int Count1;
    public int Count2;
    public int Count3;
    public int Count4;
    public int Count5;
    public int Count6;
}
