/// <summary>
/// Abstract base for string tables addressed by index, with a size, add, insert at a position,
/// removal, a read-write indexer and a Digest method that fulfils IDigestSource.
/// </summary>
internal abstract class AbstractStringTable : IDigestSource
{
    public abstract int Size();

    public abstract byte[] Digest();

    public abstract string GetString(int index);

    public abstract void Add(string value);

    public abstract void Insert(string value, int index);

    public abstract void RemoveAt(int index);

    public abstract string this[int index] { get; set; }
}
