/// <summary>
/// Exposes column, row and band counts, row selection with or without an argument, Seek, a window
/// size, int values looked up by position, a description and Close.
/// </summary>
internal interface ICounter2
{
    void Close();
    int GetValue(int position);
    int GetColumnCount();
    int GetRowCount();
    void SetRow(int row);
    void SetRow();
    void SetWindowSize(int size);
    void Seek(int position);
    int GetBandCount();
    string GetDescription();
}
