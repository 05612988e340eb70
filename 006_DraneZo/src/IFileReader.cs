/// <summary>
/// Disposable, described reader that reports length, position, line and column, and offers Advance,
/// two Read overloads, and GetText by start and length.
/// </summary>
internal interface IFileReader : System.IDisposable, IDescribed
{
    int GetLength();
    int GetPosition();
    int GetLineNumber();
    int GetColumnNumber();
    void Advance();
    int Read();
    int Read(int offset);
    string GetText(int start, int length);
}
