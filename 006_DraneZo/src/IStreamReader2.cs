/// <summary>
/// Disposable reader over a base stream that reads characters, raw bytes, lines and the rest of the
/// text, and peeks ahead at strings, bytes and single characters. It also matches and replaces text
/// with optional case folding. It marks, resets, skips and flushes, and exposes a settable position
/// and a settable metadata state.
/// </summary>
internal interface IStreamReader2 : System.IDisposable, IReadableStream
{
    char ReadChar();

    int ReadChars(char[] buffer, int offset, int count);

    int ReadBuffer(byte[] buffer, int offset, int count);

    byte ReadRawByte();

    string Replace(string oldValue, string newValue, bool ignoreCase);

    string Replace(string[] oldValues, string[] newValues, bool ignoreCase);

    string Replace(char oldChar, char newChar, bool ignoreCase);

    string ReadToEnd();

    string PeekString(int length);

    byte[] PeekBytes(int count);

    char PeekChar();

    byte PeekByte();

    bool Matches(string value, bool ignoreCase);

    void Reset();

    void Flush();

    void Skip();

    void Mark();

    System.IO.Stream BaseStream();

    IStreamObject GetParent();

    string ReadLine(out bool endOfStream);

    long GetPosition();

    void SetPosition(long position);

    IMetadataNode GetState();

    void SetState(IMetadataNode state);
}
