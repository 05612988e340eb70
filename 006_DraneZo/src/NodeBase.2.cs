/// <summary>
/// Abstract tree node that can be reached by string key or by unsigned index. It has root and leaf
/// tests, a settable count, keyed boolean flags and an untyped node value.
/// </summary>
internal abstract class NodeBase
{
    public abstract bool ContainsKey(string key);

    public abstract NodeBase GetChild(string key);

    public abstract bool SetFlag(string key, bool value);

    public abstract bool IsRoot();

    public abstract bool IsLeaf();

    public abstract uint GetCount();

    public abstract void SetCount(uint count);

    public abstract NodeBase this[uint index]
    {
        get;
    }

    public abstract object GetNodeValue();
}
