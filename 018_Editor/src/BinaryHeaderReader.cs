/*
 * Wraps either a readable Stream or an existing BinaryReader with a fixed-size byte buffer used to
 * read the first bytes of a header. Each constructor validates its own input and sets only its own
 * source field. Both ContainerFormatBase (with 4 bytes) and StreamDocumentSource (with 3 bytes)
 * build one over a stream.
 */
using System;
using System.IO;

internal sealed class BinaryHeaderReader
{
    readonly System.IO.Stream stream;
    readonly System.IO.BinaryReader reader;
    byte[] buffer;
    int position, count;

    internal BinaryHeaderReader(System.IO.Stream Stream, int BufferSize)
    {
        if (Stream == null)
        {
            throw new ArgumentNullException(CommonMessage.enz);
        }
        if (!Stream.CanRead)
        {
            throw new ArgumentException(CommonMessage.eny, nameof(Stream));
        }
        // The stream needs at least two bytes after its current position. In a 10-byte stream this
        // check passes at position 8 and throws at position 9.
        if (Stream.Position >= Stream.Length - 1)
        {
            throw new ArgumentException(CommonMessage.eoa, nameof(Stream));
        }
        if (BufferSize < 1)
        {
            throw new ArgumentOutOfRangeException(nameof(BufferSize));
        }

        stream = Stream;
        buffer = new byte[BufferSize];
    }

    internal BinaryHeaderReader(System.IO.BinaryReader Reader, int BufferSize)
    {
        if (Reader == null)
        {
            throw new ArgumentNullException(nameof(Reader));
        }
        if (BufferSize < 1)
        {
            throw new ArgumentOutOfRangeException(nameof(BufferSize));
        }

        reader = Reader;
        buffer = new byte[BufferSize];
    }
}
