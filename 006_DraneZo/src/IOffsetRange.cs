/// <summary>
/// Get and set pairs for start row and column, end row and column, an integer offset, and a name.
/// </summary>
internal interface IOffsetRange
{
    int GetStartRow();
    void SetStartRow(int p0);
    int GetStartColumn();
    void SetStartColumn(int p0);
    int GetEndRow();
    void SetEndRow(int p0);
    int GetEndColumn();
    void SetEndColumn(int p0);
    int GetOffset();
    void SetOffset(int p0);
    string GetName();
    void SetName(string p0);
}
