/*
 * Plain data holder for a kind, a name, a size and an offset.
 */
#nullable disable
internal sealed class PatchEntry
{
    internal int Kind;

    internal string Name;

    internal int Size;

    internal int Offset;
}
