/// <summary>
/// A parse context with 324 direct slots and a parallel cache of resolved values. ResolveSlot fills
/// the cache from the base class on the first request. SetSlot overwrites a cached entry only if
/// one already exists, so unresolved slots still defer to the base.
/// </summary>
internal sealed class SlotTable4 : ParseContext
{
    #region Fields

    private Value2[] slots;
    private Value2[] cachedSlots;

    #endregion Fields
    #region Constructors

    public SlotTable4(TreeNodeBase node, ParseContext parent)
        : base(node, parent)
    {
        Value2[] nodes1 = new Value2[324];
        Value2[] nodes2 = new Value2[324];
        slots = nodes1;
        cachedSlots = nodes2;
    }

    #endregion Constructors
    #region Methods

    public override Value2 GetSlot(int index)
    {
        return slots[index];
    }

    public override void SetSlot(int index, Value2 value)
    {
        slots[index] = value;
        if (cachedSlots[index] != null)
            cachedSlots[index] = value;
    }

    /// <summary>
    /// Later calls return the cached value whatever option and alternate are.
    /// </summary>
    public override Value2 ResolveSlot(int index, bool option, bool alternate)
    {
        var node = cachedSlots[index];
        if (node == null)
        {
            node = base.ResolveSlot(index, option, alternate);
            cachedSlots[index] = node;
        }
        return node;
    }

    #endregion Methods
}
