/*
 * Abstract property tree: children by unsigned index or by string key, key presence and boolean
 * lookup with a default, emptiness and read-only checks, a settable unsigned version, and raw
 * access.
 */
using System.Runtime.CompilerServices;

internal abstract class PropertyBag2
{
    /// <summary>
    /// IndexerName exposes this indexer as get_Entry rather than the default Item.
    /// </summary>
    [IndexerName("Entry")]
    public abstract PropertyBag2 this[uint index] { get; }
    public abstract bool Has(string key);
    public abstract PropertyBag2 GetChild(string key);
    public abstract bool GetFlag(string key, bool defaultValue);
    public abstract bool IsEmpty();
    public abstract bool IsReadOnly();
    public abstract uint GetVersion();
    public abstract void SetVersion(uint version);
    public abstract object GetRaw();
}
