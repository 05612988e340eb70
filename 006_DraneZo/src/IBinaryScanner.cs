/// <summary>
/// Tests buffered bytes or chars for contents or a prefix, reads a length, and replaces byte
/// sequences.
/// </summary>
internal interface IBinaryScanner
{
    bool Contains(byte value);
    bool Contains(byte[] values, int count);
    bool Contains(char value);
    bool Contains(char[] values, int count);
    bool StartsWith(byte[] values, int count);
    int ReadLength();
    void Replace(byte[] search, byte[] replacement);
}
