/*
 * Reads EBML-style elements from a Matroska stream. Each element starts with a variable-length ID
 * and a variable-length size, and the byte count of each comes from the position of the first set
 * bit. ReadElement reads that header and looks up a tag for the ID under the current parent. It
 * skips unknown payloads, passes binary ones to the supplied handler and reads all others fully
 * into memory. The parent set by SetParent and the last looked-up tag are shared state between
 * calls.
 */
using System.IO;

internal sealed class StreamElementReader
{
    /// <summary>
    /// GetVintLength returns the 1-based index of the first mask under which the byte holds only
    /// the mask's lowest bit, or 0 if none match.
    /// </summary>
    private static readonly int[] LengthMasks = new int[8] { 128, 192, 224, 240, 248, 252, 254, 255 };

    private readonly Stream source;

    private readonly ReadElementHandler readHandler;

    private TreeNode parent;

    private TagDefinition currentTag;

    public StreamElementReader(Stream stream, ReadElementHandler headerParserInvoke)
    {
        source = stream;
        readHandler = headerParserInvoke;
    }

    public long GetPosition()
    {
        return source.Position;
    }

    public TagDefinition GetElement()
    {
        return currentTag;
    }

    public void SetParent(TreeNode headerId)
    {
        parent = headerId;
    }

    public MatroskaElement ReadElement()
    {
        long position = source.Position;
        long id = ReadId();
        long length = ReadLength();
        // Header size is the ID bytes plus the size-field bytes, measured from stream positions.
        long headerSize = source.Position - position;
        currentTag = ElementFactory.ede(parent, id);
        if (currentTag != null)
        {
            MatroskaElement element = ElementFactory.ede(currentTag);
            element.SetEnd(length);
            element.SetStart(headerSize);
            if (!(element is ReadableElement readable) || ProcessElement(readable))
            {
                return element;
            }
        }
        else
        {
            // No tag matched, so the payload is skipped and null is returned; null also comes back
            // when processing declines the element.
            Skip(length);
        }
        return null;
    }

    public long ReadLength()
    {
        return ByteConverter.ReadLong(ReadLengthBytes());
    }

    public short ReadInt16()
    {
        return (short)ByteConverter.ReadLong(ReadBytes(2));
    }

    public byte ReadByteValue()
    {
        return (byte)source.ReadByte();
    }

    public byte[] ReadBytes(int count)
    {
        byte[] array = new byte[count];
        source.Read(array, 0, count);
        return array;
    }

    public bool ReadContent(ReadableElement mp4Box)
    {
        long length = mp4Box.GetEnd();
        // The payload must fit both in what is left of the stream and in an int-sized array before
        // it is buffered.
        if (length < 0 || length > source.Length - source.Position || length > int.MaxValue)
        {
            throw new global::GalnoRas.Metadata.Exceptions.GalnoRasMetadataException(StringTable.GetTagName(-510349416));
        }
        byte[] data = ReadBytes((int)length);
        mp4Box.__n821b3f7560c51130eace435a(data);
        return true;
    }

    private static int GetVintLength(int b)
    {
        for (int i = 0; i < LengthMasks.Length; i++)
        {
            // Example: 0x42 fails mask 128, but 0x42 & 192 is 64, which equals 128 >> 1, so the
            // vint is 2 bytes long; a zero byte matches no mask.
            if ((b & LengthMasks[i]) == (128 >> i))
            {
                return i + 1;
            }
        }
        return 0;
    }

    private bool ProcessElement(ReadableElement mp4Box)
    {
        if (((BaseElement)mp4Box).__n56b3eafa352b4c68384b71e1() == ElementDataType.Binary)
        {
            long position = source.Position;
            bool result = readHandler(this, mp4Box.GetEnd(), mp4Box);
            // Whatever the handler left unread is skipped, so the stream ends up just past the
            // payload; reading beyond it is an error.
            long remaining = mp4Box.GetEnd() - (source.Position - position);
            if (remaining < 0)
            {
                throw new global::GalnoRas.Metadata.Exceptions.GalnoRasMetadataException(StringTable.GetTagName(-510349416));
            }
            Skip(remaining);
            return result;
        }
        return ReadContent(mp4Box);
    }

    private void Skip(long length)
    {
        source.Seek(length, SeekOrigin.Current);
    }

    private long ReadId()
    {
        return ByteConverter.ReadLong(ReadVint());
    }

    private byte[] ReadLengthBytes()
    {
        byte[] array = ReadVint();
        if (array.Length == 0)
        {
            throw new global::GalnoRas.Metadata.Exceptions.GalnoRasMetadataException(StringTable.GetTagName(-510349416));
        }
        // For sizes the first byte's marker bit is cleared, so 0x81 in a 1-byte field becomes 1;
        // IDs read by ReadId keep the marker bit.
        array[0] = (byte)(array[0] & (255 >> array.Length));
        return array;
    }

    private byte[] ReadVint()
    {
        int first = source.ReadByte();
        int length = GetVintLength(first);
        if (length == 0)
        {
            return new byte[0];
        }
        byte[] array = new byte[length];
        array[0] = (byte)first;
        if (length > 1)
        {
            source.Read(array, 1, length - 1);
        }
        return array;
    }

    public delegate bool ReadElementHandler(StreamElementReader reader, long length, ReadableElement element);
}
