/*
 * Expands byte pairs into runs in a row buffer sized by the stream state. The result goes back
 * through the state as a decoded count, a PendingRow tag holding a copy of the buffer, and the
 * buffer itself.
 */
using System;

internal sealed class RunLengthCodec
{
    public static int Decode(IStreamState state, byte[] data, int count, BinaryWriterWrapper writer)
    {
        return Decode(state, data, 0, count, writer);
    }

    /// <summary>
    /// data must hold at least two bytes, and offset may not pass its end; count is clipped to the
    /// bytes that follow offset.
    /// </summary>
    public static int Decode(IStreamState state, byte[] data, int offset, int count, BinaryWriterWrapper writer)
    {
        if (data.Length < 2)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581189885));
        }
        if (offset > data.Length)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581189271));
        }
        if (offset + count > data.Length)
        {
            count = data.Length - offset;
        }

        byte[] buffer = new byte[state.GetBufferSize()];
        int written = 0;
        for (int position = 0; position < count && written < state.GetBufferSize(); position += 2)
        {
            // Each pair is a length byte plus one (1 to 256) followed by a fill byte. With buffer
            // size 5, data {2, 7, 0, 9} writes 7, 7, 7, 9 and leaves written at 4.
            int runLength = (data[offset + position] & 255) + 1;
            // A last length byte with no fill byte after it is ignored; with count 3, the pair at
            // position 2 stops the loop.
            if (position + 1 > count - 1)
            {
                break;
            }
            // Runs are cut at the buffer size, so the output never goes past it.
            if (written + runLength > state.GetBufferSize())
            {
                runLength = state.GetBufferSize() - written;
            }
            ArrayHelper2.Fill(buffer, written, written + runLength, data[offset + position + 1]);
            written += runLength;
        }
        if (written < state.GetBufferSize())
        {
            ArrayHelper2.Fill(buffer, written, buffer.Length - 1, 0);
        }

        // The state gets the real decoded length, but the return value is always the full buffer
        // size, which is 5 in the example above.
        state.SetDecodedCount(written);
        byte[] copy = new byte[buffer.Length];
        Array.Copy(buffer, copy, buffer.Length);
        state.SetTag(new RasterEncoder2.PendingRow(state, copy));
        written = state.GetBufferSize();
        state.SetBuffer(buffer);
        return written;
    }
}
