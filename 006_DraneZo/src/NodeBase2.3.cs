/// <summary>
/// Abstract node with attribute checks, parent lookup by name, flag setting, and tests for empty
/// and root. It has a settable unsigned depth, a child indexer named Child that takes an unsigned
/// index, and a data object.
/// </summary>
internal abstract class NodeBase2
{
    public abstract bool HasAttribute(string name);
    public abstract NodeBase2 GetParent(string name);
    public abstract bool SetFlag(string name, bool value);
    public abstract bool IsEmpty();
    public abstract bool IsRoot();
    public abstract uint GetDepth();
    public abstract void SetDepth(uint depth);
    [System.Runtime.CompilerServices.IndexerName("Child")]
    public abstract NodeBase2 this[uint index]
    {
        get;
    }
    public abstract object GetData();
}
