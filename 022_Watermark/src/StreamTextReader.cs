/*
 * Text reader over a StreamWrapperBase that decodes bytes with the decoder of the given encoding.
 * The constructor sizes the byte buffer and records whether the encoding is UnicodeEncoding and
 * whether the stream is a ByteArrayReader.
 */
using System;
using System.IO;
using System.Text;

internal sealed partial class StreamTextReader : IDisposable
{
    private StreamWrapperBase stream;
    private byte[] buffer;
    private Decoder decoder;
    private byte[] charBytes;
    private char[] charBuffer;
    private char[] singleChar;
    private int maxCharsSize;
    private bool is2BytesPerChar;
    private bool isByteArrayReader;
    private byte[] readBuffer;
    private MemoryStream memoryStream;
    private BinaryReader binaryReader;

    private StreamTextReader(StreamWrapperBase stream, Encoding encoding)
    {
        if (stream == null)
        {
            throw new ArgumentNullException();
        }
        if (encoding == null)
        {
            throw new ArgumentNullException();
        }
        // The stream must pass __n493205745e8f8d06d86d94a7, otherwise ArgumentException is thrown
        // before any field is set.
        if (!stream.__n493205745e8f8d06d86d94a7())
        {
            throw new ArgumentException();
        }
        this.stream = stream;
        decoder = encoding.GetDecoder();
        // This is the largest number of characters that 128 bytes can decode to in this encoding.
        maxCharsSize = encoding.GetMaxCharCount(128);
        int minBufferSize = encoding.GetMaxByteCount(1);
        // The per-character byte maximum is raised to at least 16; for UTF-8 it is 6, so the
        // buffer holds 16 bytes.
        if (minBufferSize < 16)
        {
            minBufferSize = 16;
        }
        buffer = new byte[minBufferSize];
        singleChar = null;
        charBytes = null;
        is2BytesPerChar = encoding is UnicodeEncoding;
        isByteArrayReader = this.stream is ByteArrayReader;
    }
}
