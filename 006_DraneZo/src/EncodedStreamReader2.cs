/*
 * Builds a StreamReader over the stream, using the given encoding or the StreamReader default when
 * it is null, and passes it with both indices to the base initializer.
 */
using System.IO;
using System.Text;

internal sealed class EncodedStreamReader2 : TextBufferReader
{
    public EncodedStreamReader2(Stream stream, int index1, int index2, Encoding encoding)
    {
        Initialize((encoding != null) ? new StreamReader(stream, encoding) : new StreamReader(stream), index1, index2);
    }
}
