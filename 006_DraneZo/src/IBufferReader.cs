/// <summary>
/// Matches single bytes or chars, or an array with a count, against a buffer, checks a byte prefix,
/// and reports the position.
/// </summary>
internal interface IBufferReader
{
    bool Match(byte value);
    bool Match(byte[] values, int count);
    bool Match(char value);
    bool Match(char[] values, int count);
    bool StartsWith(byte[] values, int count);
    int GetPosition();
    void Copy(byte[] source, byte[] target);
}
