/// <summary>
/// Abstract string-keyed node tree: subclasses look up, test and remove children by key, get and
/// set a uint count, index children by uint through the ChildAt indexer, and return an object
/// value.
/// </summary>
internal abstract class AbstractNodeList
{
    public abstract bool Contains(string p0 );
    public abstract AbstractNodeList GetNode(string p0 );
    public abstract bool Remove(string p0, bool p1 );
    public abstract bool IsEmpty();
    public abstract bool IsReadOnly();
    public abstract uint GetCount();
    public abstract void SetCount(uint p0 );
    [System.Runtime.CompilerServices.IndexerName("ChildAt")]
    public abstract AbstractNodeList this[uint p0] { get; }
    public abstract object GetValue();
}
