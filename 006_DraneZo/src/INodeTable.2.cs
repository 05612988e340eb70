/// <summary>
/// Declares index-based storage of ifw items with size, capacity and node export.
/// </summary>
internal interface INodeTable
{
    int GetSize();

    int GetCapacity();

    ifw Get(int index);

    bool TryAdd(int index, ifw item);

    bool Replace(int index, ifw item);

    bool Remove(int index);

    IDocumentNode[] GetNodes();
}
