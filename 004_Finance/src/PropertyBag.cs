/// <summary>
/// Plain holder for a priority byte, a count and an ItemBase source, with getters and setters that
/// store values without checks.
/// </summary>
internal sealed class PropertyBag
{
    public PropertyBag()
    {
    }

    public byte GetPriority()
    {
        return priority;
    }

    public void SetPriority(byte value)
    {
        priority = value;
    }

    public int GetCount()
    {
        return count;
    }

    public void SetCount(int value)
    {
        count = value;
    }

    public ItemBase GetSource()
    {
        return source;
    }

    public void SetSource(ItemBase value)
    {
        source = value;
    }

    private byte priority;
    private int count;
    private ItemBase source;
}
