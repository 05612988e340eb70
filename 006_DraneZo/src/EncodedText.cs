/*
 * Pairs a byte array with the encoding meant to read it. Both are kept as passed, and the getters
 * return the same instances.
 */
using System.Text;

internal sealed class EncodedText
{
    private readonly byte[] bytes;

    private readonly Encoding encoding;

    public EncodedText(byte[] bytes, Encoding encoding)
    {
        this.bytes = bytes;
        this.encoding = encoding;
    }

    public byte[] GetBytes()
    {
        return this.bytes;
    }

    public Encoding GetEncoding()
    {
        return this.encoding;
    }
}
