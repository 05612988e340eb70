/// <summary>
/// Abstract named tree with lookup, child access and removal by name (removal can be recursive),
/// leaf and root tests, a settable unsigned count, an indexer by unsigned position, and an untyped
/// value per node.
/// </summary>
internal abstract class BaseNameTree
{
    public abstract bool Contains(string name);
    public abstract BaseNameTree GetChild(string name);
    public abstract bool Remove(string name, bool recursive);
    public abstract bool IsLeaf();
    public abstract bool IsRoot();
    public abstract uint GetCount();
    public abstract void SetCount(uint count);
    public abstract BaseNameTree this[uint index]
    {
        get;
    }
    public abstract object GetValue();
}
