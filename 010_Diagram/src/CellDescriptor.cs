/// <summary>
/// Only fixes the base text node's constructor arguments; adds no members.
/// </summary>
internal sealed class CellDescriptor : TextNodeBase
{
    public CellDescriptor() : base(1, StringTable.GetString2(-231454323), 16578)
    {
    }
}
