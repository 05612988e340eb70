/// <summary>
/// Buffer with a settable position and length that reads a single int at an index or a string from
/// a range.
/// </summary>
internal interface IReadableBuffer : IBuffer2
{
    int GetPosition();
    void SetPosition(int position);
    int GetLength();
    void SetLength(int length);
    int ReadAt(int index);
    string ReadRange(int start, int length);
}
