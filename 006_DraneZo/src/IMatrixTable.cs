/// <summary>
/// Row and column counts with flat-indexed double values; setting, adding and removing by index
/// each return bool, and GetItems returns document objects.
/// </summary>
internal interface IMatrixTable
{
    int GetRowCount();
    int GetColumnCount();
    double GetValue(int index);
    bool SetValue(int index, double value);
    bool AddValue(int index, double value);
    bool Remove(int index);
    IDocumentObject[] GetItems();
}
