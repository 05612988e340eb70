/// <summary>
/// Page width and height, plus index-keyed double values with add, set and presence checks and an
/// array of child objects.
/// </summary>
internal interface IPageMetrics
{
    int GetPageWidth();
    int GetPageHeight();
    double GetValue(int index);
    bool AddValue(int index, double value);
    bool SetValue(int index, double value);
    bool HasValue(int index);
    IPdfObject[] GetChildren();
}
