/// <summary>
/// Holds a flags byte, a count and an owning Descriptor, each read and written through a get and
/// set pair with no checks.
/// </summary>
internal sealed class StateHolder
{
    byte flags;
    int count;
    Descriptor owner;
    public StateHolder() { }
    public byte GetFlags() { return flags; }
    public void SetFlags(byte value) { flags = value; }
    public int GetCount() { return count; }
    public void SetCount(int value) { count = value; }
    public Descriptor GetOwner() { return owner; }
    public void SetOwner(Descriptor value) { owner = value; }
}
