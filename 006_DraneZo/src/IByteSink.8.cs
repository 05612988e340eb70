/// <summary>
/// Declares writes of a single byte or char or of the first count items of a buffer, each reporting
/// success as a bool, plus a read, a position and a buffer transform.
/// </summary>
interface IByteSink {
    bool TryWriteByte(byte value);

    bool TryWriteBytes(byte[] buffer, int count);

    bool TryWriteChar(char value);

    bool TryWriteChars(char[] buffer, int count);

    bool TryReadBytes(byte[] buffer, int count);

    int GetPosition();

    void Transform(byte[] source, byte[] target);
}
