/// <summary>
/// Mutable integer offsets for four sides, plus gap and offset fields.
/// </summary>
internal sealed class Insets
{
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
    public int Gap;
    public int Offset;
}
