/// <summary>
/// Public counter that starts at zero, plus three uint arrays that stay null until assigned.
/// </summary>
internal sealed class DigestState
{
    public DigestState()
    {
        this.Count = 0U;
    }

    public uint Count;

    public uint[] State;

    public uint[] Buffer;

    public uint[] Block;
}
