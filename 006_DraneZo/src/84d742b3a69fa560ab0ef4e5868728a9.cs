/// <summary>
/// Field-only holders: a struct pairing one character with a character array, and a class wrapping
/// a byte array.
/// </summary>
internal struct CharBuffer
{
    public char Character;
    public char[] Characters;
}

internal sealed class ByteBuffer2
{
    public byte[] Data;
}
