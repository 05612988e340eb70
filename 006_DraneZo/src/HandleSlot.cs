/// <summary>
/// Holds a handle and a ushort slot index, both readable through getters, and takes its title from
/// a StringTable3 lookup.
/// </summary>
internal sealed class HandleSlot : bjv
{
    private tqy handle;

    private ushort slotIndex;

    internal tqy GetHandle()
    {
        return this.handle;
    }

    internal ushort GetSlotIndex()
    {
        return this.slotIndex;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override string GetTitle()
    {
        return StringTable3.fnyf(-1479946320);
    }
}
