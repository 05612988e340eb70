/// <summary>
/// List of shp items with count, capacity, indexed get, boolean insert, set and remove, and
/// IPdfObject array export.
/// </summary>
internal interface IIndexedList
{
    int GetCount();
    int GetCapacity();
    shp GetAt(int p0);
    bool TryInsert(int p0, shp p1);
    bool TrySet(int p0, shp p1);
    bool RemoveAt(int p0);
    IPdfObject[] ToArray();
}
