/// <summary>
/// A position-tracking cursor with seek, rewind, advance, skip and reset calls, plus getters for
/// length, index and name.
/// </summary>
internal interface ICursorState {
    void Reset();
    int Seek(int position);
    int GetPosition();
    int GetLength();
    void SetPosition(int position);
    void Rewind();
    void Advance(int count);
    void Skip(int count);
    int GetIndex();
    string GetName();
}
