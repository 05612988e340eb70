/// <summary>
/// Disposable, labelled reader over text. It exposes position, line and column, length, rewind, a
/// buffer size that can be read and set, and substring reads between a start and end position.
/// </summary>
internal interface ICursorReader : System.IDisposable, ILabelled
{
    int GetPosition();
    int GetColumnNumber();
    int GetLineNumber();
    int GetLength();
    void Rewind();
    int GetBufferSize();
    int SetBufferSize(int p0);
    string Read(int startPos, int endPos);
}
