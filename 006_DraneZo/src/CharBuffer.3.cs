/// <summary>
/// Pairs a char array with a length stored as a char, so the length can only range from 0 to 65535.
/// </summary>
internal struct CharBuffer {
    public char Length;
    public char[] Data;
}
