/// <summary>
/// Declares five separate contracts: a source of layout options, a record holding a key, a value
/// and an index, a string helper with parts and separators, a reader that mixes character and byte
/// reads with position control, and a document part that exposes a header and a footer.
/// </summary>
internal interface ISource {
    LayoutOptions Source();
}
/// <summary>
/// Plain record whose fields are all public and writable, and nothing here ties Index to Key or
/// Value.
/// </summary>
internal sealed class PairState {
    public object Key;
    public object Value;
    public int Index;
}
internal interface IStringHelper {
    string Text();
    char Normalize(char value);
    string[] Parts();
    char[] Separators();
}
/// <summary>
/// The reader inherits IDisposable as well as IRandomAccessStream, so code that owns one should
/// dispose it when done.
/// </summary>
internal interface ITextReader : System.IDisposable, IRandomAccessStream {
    char ReadChar();
    int ReadBlock(char[] buffer, int offset, int count);
    int ReadBytes(byte[] buffer, int offset, int count);
    byte ReadByte();
    string Replace(string oldValue, string newValue, bool all);
    string Replace(string[] oldValues, string[] newValues, bool all);
    string Replace(char oldChar, char newChar, bool all);
    string Content();
    System.Text.StringBuilder Builder();
    string ReadString(int length);
    byte[] ReadByteArray(int length);
    char Peek();
    byte PeekByte();
    bool Matches(string text);
    void Skip();
    void Rewind();
    void Commit();
    void Reset();
    System.IO.Stream BaseStream();
    IDomElement Inner();
    /// <summary>
    /// ReadLine reports the end of the stream through its out flag, not through the string it
    /// returns.
    /// </summary>
    string ReadLine(out bool endOfStream);
    long Position();
    void SetPosition(long position);
}
internal interface IDocumentPart : IRenderHost {
    HeaderPart Header();
    FooterPart Footer();
}
