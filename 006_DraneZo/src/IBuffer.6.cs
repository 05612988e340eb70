/// <summary>
/// Buffer contract with offset, length and capacity accessors, plus reset, shift and trim
/// operations.
/// </summary>
internal interface IBuffer
{
    void Reset();

    int Shift(int count);

    int GetLength();

    int GetCapacity();

    void SetCapacity(int capacity);

    void Trim();

    void SetOffset(int offset);

    void SetLength(int length);

    int GetOffset();

    string GetLabel();
}
