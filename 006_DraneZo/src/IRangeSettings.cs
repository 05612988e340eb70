/// <summary>
/// Cursor with minimum and maximum bounds, value clamping and range formatting.
/// </summary>
internal interface IRangeSettings : ICursor
{
    int GetMinimum();
    void SetMinimum(int value);
    int GetMaximum();
    void SetMaximum(int value);
    int ClampValue(int value);
    string FormatRange(int start, int end);
}
