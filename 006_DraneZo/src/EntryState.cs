/// <summary>
/// Stores two integers and a flag set at construction; no member here exposes them.
/// </summary>
internal sealed class EntryState
{
    private int first;
    private int second;
    private bool flag;

    public EntryState(int first, int second, bool flag)
    {
        this.first = first;
        this.second = second;
        this.flag = flag;
    }
}
