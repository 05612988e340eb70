/// <summary>
/// Disposable random-access reader that works on both chars and bytes. It offers single reads and
/// peeks, reads into an array with two int arguments, delimited and line reads, block reads of a
/// given length, and ReadObject for a whole IPdfElement. Mark, Rewind and Reset manage its
/// position, and it exposes its base Stream.
/// </summary>
internal interface IStreamReader : System.IDisposable, IRandomAccessStream
{
    char ReadChar();

    int Read(
        char[] p0,
        int p1,
        int p2);

    int ReadBytes(
        byte[] p0,
        int p1,
        int p2);

    byte ReadByte();

    /// <summary>
    /// ReadDelimited has overloads for string, string-array and char pairs, each with a bool flag,
    /// plus one that takes no arguments.
    /// </summary>
    string ReadDelimited(
        string p0,
        string p1,
        bool p2);

    string ReadDelimited(
        string[] p0,
        string[] p1,
        bool p2);

    string ReadDelimited(
        char p0,
        char p1,
        bool p2);

    string ReadDelimited();

    System.Text.StringBuilder Buffer();

    string Peek(int p0);

    byte[] ReadBlock(int p0);

    char Peek();

    byte PeekByte();

    bool Matches(
        string p0);

    void Flush();

    void Reset();

    void Mark();

    void Rewind();

    System.IO.Stream BaseStream();

    IPdfElement ReadObject();

    /// <summary>
    /// ReadLine also gives a Boolean through its out parameter, next to the returned string.
    /// </summary>
    string ReadLine(
        out bool p0);

    /// <summary>
    /// Position2 reads the position as a long, and Position takes a long to set it.
    /// </summary>
    long Position2();

    void Position(
        long p0);
}
