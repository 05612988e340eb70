/// <summary>
/// Abstract byte source holding indexed strings, with count, raw bytes, name read and assignment,
/// removal by index and a string indexer.
/// </summary>
internal abstract class ValueStoreBase : IByteSource
{
    public abstract int GetCount();

    public abstract byte[] GetBytes();

    public abstract string GetName(int index);

    public abstract void SetName(string name);

    public abstract void SetNamed(string name, int index);

    public abstract void Remove(int index);

    public abstract string this[int index] { get; set; }
}
