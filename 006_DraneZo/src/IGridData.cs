/// <summary>
/// Row and column grid of doubles addressed by one flat index, with bool-returning setters and
/// element cells.
/// </summary>
internal interface IGridData
{
    int GetRowCount();

    int GetColumnCount();

    double GetValue(int index);

    bool SetValue(int index, double value);

    bool TrySetValue(int index, double value);

    bool HasValue(int index);

    IElement[] GetCells();
}
