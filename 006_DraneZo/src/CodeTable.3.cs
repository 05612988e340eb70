/// <summary>
/// Pairs an array of ushort codes with an array of cro entries, and derives from tsx.
/// </summary>
internal sealed class CodeTable : tsx
{
    public ushort[] Codes;

    public cro[] Entries;
}
