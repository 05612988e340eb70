/*
 * Collects single bytes into a growable array and, on the value -1, copies them into a
 * ChunkMessage that is passed to the loader's efxo. The array starts at 80 bytes and grows by 80
 * whenever it fills.
 */
using System;
using System.IO;
using System.Threading;

internal sealed class BufferedStreamSink : IStreamReader
{
    private int count;
    private DocumentLoader2 loader;
    private byte[] buffer;
    public BufferedStreamSink()
    {
        Initialize();
    }

    public BufferedStreamSink(DocumentLoader2 loader)
    {
        this.loader = loader;
        Initialize();
    }

    private void Initialize()
    {
        buffer = new byte[80];
    }

    public bool IsEmpty()
    {
        return count < 1;
    }

    private bool IsFull()
    {
        return count == buffer.Length;
    }

    public bool ReadBlock(int value, Stream stream)
    {
        // -1 ends a block: a non-empty buffer is sent and then reset, an empty one sends nothing,
        // and true is returned either way.
        if (value == -1)
        {
            if (count > 0)
            {
                Flush();
                buffer = new byte[80];
                count = 0;
            }

            return true;
        }

        if (IsFull())
        {
            Grow();
        }

        buffer[count] = (byte)value;
        count++;
        return true;
    }

    private void Flush()
    {
        var message = new ChunkMessage();
        message.__naa07cca2c9e8540f4c946294(new byte[count]);
        // The message array has length count, so only the filled bytes are copied, e.g. 3 bytes
        // out of an 80-byte buffer.
        Array.Copy(buffer, 0, message.__n177075c141a1b5da46a41b30(), 0, message.__n177075c141a1b5da46a41b30().Length);
        try
        {
            loader.__n457d75f6fcc98ecbcce18ba9().efxo(message);
        }
        catch (ThreadInterruptedException e)
        {
            throw new SystemException(StringDecoder2.GetString(1581242458), e);
        }
    }

    private void Grow()
    {
        // Example: a full 80-byte buffer becomes 160 bytes, with the old contents kept at the
        // front.
        byte[] larger = new byte[buffer.Length + 80];
        Array.Copy(buffer, 0, larger, 0, buffer.Length);
        buffer = larger;
    }
}
