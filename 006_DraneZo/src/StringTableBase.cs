/// <summary>
/// Abstract string table over BufferBase. It offers indexed get and set, a size, serialization
/// through ToBytes, lookup by index, adding a string with or without an int, and removal by index.
/// </summary>
abstract class StringTableBase : BufferBase
{
    [System.Runtime.CompilerServices.IndexerName("Item")]
    public abstract string this[int p0] { get; set; }
    [System.Runtime.CompilerServices.SpecialName]
    public abstract int GetSize();
    public abstract byte[] ToBytes();
    public abstract string GetString(int p0);
    public abstract void Add(string p0);
    public abstract void Add(string p0, int p1);
    public abstract void Remove(int p0);
}
