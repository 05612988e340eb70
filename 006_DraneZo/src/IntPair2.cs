/// <summary>
/// Mutable pair of public int fields named Start and End.
/// </summary>
internal sealed class IntPair2
{
    public int Start;

    public int End;
}
