/// <summary>
/// Tests a byte or char, either alone or at an array offset, and can also peek at, count and copy
/// bytes.
/// </summary>
internal interface IByteReader {
    bool Matches(byte value);
    bool Matches(byte[] buffer, int offset);
    bool Matches(char value);
    bool Matches(char[] buffer, int offset);
    bool Peek(byte[] buffer, int offset);
    int GetCount();
    void Copy(byte[] source, byte[] target);
}
