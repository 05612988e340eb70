/// <summary>
/// Abstract tree of named attributes: a node answers name lookups, returns flags with a
/// caller-supplied default, and exposes children by name and by unsigned index.
/// </summary>
internal abstract class AttributeBag
{
    public abstract bool   Contains(string name);
    public abstract AttributeBag GetChild(string name);
    public abstract bool   GetFlag(string name, bool defaultValue);
    public abstract bool   IsEmpty();
    public abstract bool   IsReadOnly();
    public abstract uint   GetCount();
    public abstract void   SetCount(uint count);

    /// <summary>
    /// IndexerName emits this indexer as Item for other languages, which is also the C# default
    /// name.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    public abstract AttributeBag this[uint index] { get; }
    public abstract object GetParentNode();
}
