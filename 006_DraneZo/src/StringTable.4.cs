/// <summary>
/// Abstract indexed string table with a count, byte export, loading from text, insertion, removal
/// and an indexer for reading and writing.
/// </summary>
internal abstract class StringTable : IBufferSource
{
    public abstract int GetCount();
    public abstract byte[] GetBytes();
    public abstract string GetString(int index);
    public abstract void Load(string text);
    public abstract void Insert(string value, int index);
    public abstract void Remove(int index);
    public abstract string this[int index]{get;
set;
}
}
