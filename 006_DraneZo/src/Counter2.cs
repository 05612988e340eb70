/// <summary>
/// Each Next call increments first, so successive calls return 1, 2, 3.
/// </summary>
internal sealed class Counter2 {
    private uint value;
    public Counter2() {
        value = 0u;
    }
    public uint Next() {
        value++;
        return value;
    }
}
