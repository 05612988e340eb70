/// <summary>
/// For a non-negative length, NextCode returns 1 on each of the first length calls and 2 on every
/// call after that; its argument is unused.
/// </summary>
internal sealed class CountdownReader : Filter2
{
    public CountdownReader(int length)
    {
        this.remaining = length;
    }

    public override short NextCode(Node3 image)
    {
        if (this.remaining != 0)
        {
            this.remaining--;
            return 1;
        }
        return 2;
    }

    private int remaining;
}
