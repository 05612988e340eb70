/// <summary>
/// Indexed double series with a count and a capacity. TrySetValue and TryUpdateValue report
/// success, and HasValue tests a single index.
/// </summary>
internal interface IDataSeries
{
    int GetCount();
    int GetCapacity();
    double GetValue(int p0);
    bool TrySetValue(int p0, double p1);
    bool TryUpdateValue(int p0, double p1);
    bool HasValue(int p0);
    IDocumentNode[] GetItems();
}
