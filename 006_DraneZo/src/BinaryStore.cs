/// <summary>
/// Abstract string collection implementing IImageInfo. It supports a count, positional reads,
/// inserting at an index, removal by value or index, and an Item indexer, and it can export its
/// whole content as bytes.
/// </summary>
internal abstract class BinaryStore : IImageInfo {
[System.Runtime.CompilerServices.SpecialName]
public abstract int Count();
public abstract byte[] ToBytes();
public abstract string Read(int p0);
public abstract void Remove(string p0);
public abstract void Insert(string p0, int p1);
public abstract void RemoveAt(int p0);
[System.Runtime.CompilerServices.IndexerName("Item")]
public abstract string this[int index] { get; set; }
}
