/// <summary>
/// Tests single bytes or chars, or a buffer at an offset, against a marker of known length, and can
/// replace one byte sequence with another.
/// </summary>
internal interface IByteMatcher
{
    bool IsMarker(byte value);
    bool IsMarker(byte[] buffer, int offset);
    bool IsMarker(char value);
    bool IsMarker(char[] buffer, int offset);
    bool StartsWithMarker(byte[] buffer, int offset);
    int GetMarkerLength();
    void ReplaceBytes(byte[] source, byte[] target);
}
