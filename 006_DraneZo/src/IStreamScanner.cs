/// <summary>
/// A disposable scanner that reports position and length, marks and resets a position, and detects
/// the end. ReadByte returns a byte plus two out ints.
/// </summary>
internal interface IStreamScanner : System.IDisposable {
    int GetPosition();
    int GetLength();
    IImageData GetReader();
    void ReadUShorts(ushort[] buffer);
    byte ReadByte(out int first, out int second);
    void SkipWhitespace();
    void ResetPosition();
    void MarkPosition();
    bool AtEnd();
}
