/// <summary>
/// Four public int edges, with no checks that Left is at most Right or Top at most Bottom.
/// </summary>
internal struct IntBox
{

    public int Left;

    public int Top;

    public int Right;

    public int Bottom;
}
