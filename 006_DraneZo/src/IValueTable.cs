/// <summary>
/// Table of double values by index with count, capacity and set checks; the setters report success,
/// and an IPdfObject array is available.
/// </summary>
internal interface IValueTable
{
    int GetCount();
    int GetCapacity();
    double GetValue(int index);
    bool TrySetValue(int index, double value);
    bool TryAddValue(int index, double value);
    bool IsSet(int index);
    IPdfObject[] GetObjects();
}
