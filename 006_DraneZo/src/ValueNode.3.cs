/// <summary>
/// An abstract tree of values reachable by string key or uint index, with leaf and empty checks, a
/// settable count, a keyed flag read that falls back to a default, and raw access.
/// </summary>
internal abstract class ValueNode
{
    public abstract bool HasKey(string key);
    public abstract ValueNode GetChild(string key);
    public abstract bool TryGetFlag(string key, bool defaultValue);
    public abstract bool IsEmpty();
    public abstract bool IsLeaf();
    public abstract uint GetCount();
    public abstract void SetCount(uint count);
    public abstract ValueNode this[uint index] { get; }
    public abstract object GetRaw();
}
