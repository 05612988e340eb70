/// <summary>
/// Matches a byte or char pattern singly or at an offset in arrays, and reports its length.
/// </summary>
internal interface IByteScanner
{
    bool IsMatch(byte value);

    bool IsMatch(byte[] buffer, int offset);

    bool IsMatch(char value);

    bool IsMatch(char[] buffer, int offset);

    bool IsDelimiter(byte[] buffer, int offset);

    int GetLength();

    void Fill(byte[] source, byte[] target);
}
