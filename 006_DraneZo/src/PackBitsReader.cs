/// <summary>
/// Decodes a PackBits run-length stream one byte at a time. Each header byte read from the inner
/// stream yields a run held in the 128-slot buffer, and ReadByte drains that run before reading the
/// next header. A header of 128, or the end of input, marks the stream finished; Flush reads until
/// then, and IsEnabled reports this unless the inner stream supplies its own flag.
/// </summary>
internal sealed class PackBitsReader : BufferedStreamBase, IRunSource, IFlagProvider
{
    private bool finished;

    private int position;

    private int count;

    private int[] buffer = new int[128];

    public PackBitsReader(System.IO.Stream stream)
        : base(stream)
    {
        finished = false;
        position = 0;
        count = 0;
    }

    public override int ReadByte()
    {
        if (position >= count || position > 128)
        {
            if (!FillBuffer())
            {
                return -1;
            }
        }
        int value = buffer[position];
        position++;
        return value & 0xFF;
    }

    private bool FillBuffer()
    {
        count = base.ReadByte();
        if (IsEndMarker(count))
        {
            return false;
        }
        // Headers 0 to 127 give header+1 literal bytes, so 5 reads six bytes. Higher headers
        // repeat the next byte 257-header times, so 254 gives three copies. Both cases reach at
        // most 128, the buffer size.
        if (count < 128)
        {
            count++;
            for (int i = 0; i < count; i++)
            {
                buffer[i] = base.ReadByte();
            }
        }
        else
        {
            count = 257 - count;
            int value = base.ReadByte();
            for (int j = 0; j < count; j++)
            {
                buffer[j] = value;
            }
        }
        position = 0;
        return true;
    }

    private bool IsEndMarker(int header)
    {
        if (header < 0 || header == 128)
        {
            finished = true;
            return true;
        }
        return false;
    }

    public bool IsEnabled()
    {
        if (Inner is IFlagProvider)
        {
            return ((IFlagProvider)Inner).IsEnabled();
        }
        return finished;
    }

    public override void Flush()
    {
        while (!finished)
        {
            ReadByte();
        }
        if (Inner is IFlagProvider)
        {
            Inner.Flush();
        }
    }
}
