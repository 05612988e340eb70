/// <summary>
/// Start and end offsets begin at zero; both arrays stay null until assigned.
/// </summary>
internal sealed class PaletteBox
{
    public uint StartOffset;
    public uint EndOffset;
    public uint[] Offsets;
    public int[] Indexes;
    public PaletteBox()
    {
        StartOffset = 0u;
        EndOffset = 0u;
    }
}
