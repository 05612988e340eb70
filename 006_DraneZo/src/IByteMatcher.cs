/// <summary>
/// Contract for matching a single byte or char, or a byte or char run at a given buffer offset,
/// with a StartsWith check, a position readout and substitution of one byte array by another.
/// </summary>
internal interface IByteMatcher {
    bool MatchByte(byte value);
    bool MatchBytes(byte[] buffer, int offset);
    bool MatchChar(char value);
    bool MatchChars(char[] buffer, int offset);
    bool StartsWith(byte[] buffer, int offset);
    int GetPosition();
    void ReplaceBytes(byte[] source, byte[] target);
}
