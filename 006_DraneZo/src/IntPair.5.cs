/// <summary>
/// Two mutable int fields, First and Second, which default to zero.
/// </summary>
internal sealed class IntPair
{
    public int First;
    public int Second;
}
