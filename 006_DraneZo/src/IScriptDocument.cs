/// <summary>
/// Abstract view of a script value tree, with lookup by key, a Has check with a deep flag, empty
/// and array tests, a settable uint size, elements indexed by uint, and the raw value.
/// </summary>
abstract class IScriptDocument
{
    public abstract bool Exists(string key);

    public abstract IScriptDocument Get(string key);

    public abstract bool Has(string key, bool deep);

    public abstract bool IsEmpty();

    public abstract bool IsArray();

    public abstract uint GetSize();

    public abstract void SetSize(uint size);

    [System.Runtime.CompilerServices.IndexerName("Element")]
    public abstract IScriptDocument this[uint index]
    {
        get;
    }

    public abstract object GetValue();
}
