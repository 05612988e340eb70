/// <summary>
/// Plain mutable record of a character's size, offset, flags and entries.
/// </summary>
internal sealed class CharacterMetrics
{
    public int Width;

    public int Height;

    public long Offset;

    public int Flags;

    public int[] Entries;
}
