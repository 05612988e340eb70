/// <summary>
/// Abstract attribute set whose Get and uint indexer both return further AttributeSet2 instances,
/// so sets nest. GetSize and Resize work on a uint size. Has, SetFlag, IsEmpty and IsLocked expose
/// lookup, flag and lock state. Clone returns object, so callers must cast the result.
/// </summary>
internal abstract class AttributeSet2
{
    public abstract bool Has(string p0);
    public abstract AttributeSet2 Get(string p0);
    public abstract bool SetFlag(string p0, bool p1);
    public abstract bool IsEmpty();
    public abstract bool IsLocked();
    public abstract uint GetSize();
    public abstract void Resize(uint p0);
    [System.Runtime.CompilerServices.IndexerName("Item")]
    public abstract AttributeSet2 this[uint p0] { get; }
    public abstract object Clone();
}
