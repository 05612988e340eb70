/// <summary>
/// Text node built entirely from fixed base-constructor arguments: 8, a string-table entry and
/// 16493.
/// </summary>
internal sealed class BlockRecord2
    : TextNodeBase
{
    public BlockRecord2()
    : base(8,StringTable.GetString2(-231465451),16493)
    {
    }
}
