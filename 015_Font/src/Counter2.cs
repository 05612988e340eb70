/// <summary>
/// Next returns 1, 2, 3 and so on, counting calls from 1.
/// </summary>
internal sealed class Counter2
{
    private uint count;

    public Counter2()
    {
        this.count = 0;
    }

    public uint Next()
    {
        this.count++;

        return this.count;
    }
}
