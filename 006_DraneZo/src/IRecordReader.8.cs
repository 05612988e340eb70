/// <summary>
/// Disposable, named reader with row and column counts, a position, a length and a settable offset.
/// SetOffset returns an int, Rewind moves back, and ReadText reads text for two ints.
/// </summary>
internal interface IRecordReader : System.IDisposable, INameProvider2
{
    int GetRowCount();
    int GetColumnCount();
    int GetPosition();
    int GetLength();
    void Rewind();
    int GetOffset();
    int SetOffset(int p0);
    string ReadText(int p0, int p1);
}
