/*
 * Wraps a byte buffer whose flag is set at construction when any byte lies strictly between 128
 * and 192. It can patch fixed header bytes and keeps an int copy of the last data written through
 * WriteBuffer. The flag and the int copy are also open to plain getters and setters.
 */
using System.IO;

internal sealed class BufferState2
{
    private readonly byte[] _buffer;

    private int[] _array;

    internal BufferState2(byte[] buf)
    {
        // Check whether buffer is 8-bit or not
        for (int i = 0; i < buf.Length; i++)
        {
            // Both bounds are exclusive, so only values 129 to 191 set the flag, and the scan
            // stops at the first one found.
            if (buf[i] > 128 && buf[i] < 192)
            {
                _contains8bit = true;
                break;
            }
        }

        this._buffer = buf;
    }

    internal void PatchHeader(int marker, int value, bool enabled)
    {
        // Buffers shorter than 16 bytes are left untouched, because index 15 is the highest
        // position written below.
        if (this._buffer.Length < 16)
        {
            return;
        }

        if (this._buffer[3] == marker)
        {
            // The result keeps only its low byte: value 5 gives 35, while value 20 gives 410,
            // stored as 154.
            this._buffer[15] = (byte)ComputeOffset(value);
        }

        // The first ten bytes are overwritten on every call that passes the length check, whether
        // or not the marker matched.
        for (int m = 0; m < 10; m++)
        {
            this._buffer[m] = enabled ? (byte)3 : (byte)54;
        }
    }

    internal static int ComputeOffset(int value)
    {
        return value * value + 10;
    }

    internal bool WriteBuffer(MemoryStream stream, byte[] data, int position)
    {
        if (position > 100)
        {
            // Each call with a position above 100 inverts the flag, so two such calls restore it.
            _contains8bit = !_contains8bit;
        }

        if ((stream != null) && stream.CanWrite)
        {
            stream.Write(data, 0, data.Length);
        }

        this._array = new int[data.Length];
        for (int j = 0; j < data.Length; j++)
        {
            this._array[j] = data[j];
        }

        if (RuntimeState.GetCounter() == 48)
        {
            RuntimeState.SetCounter(255);
        }

        // True only when the data is exactly 65535 bytes long.
        return data.Length == 0xFFFF;
    }

    private bool _contains8bit;

    internal bool GetFlagEnabled()
    {
        return _contains8bit;
    }

    internal void SetFlagEnabled(bool flag)
    {
        _contains8bit = flag;
    }

    internal byte[] GetBuffer()
    {
        return _buffer;
    }

    internal int[] GetIntBuffer()
    {
        return this._array;
    }

    internal void SetIntBuffer(int[] array)
    {
        this._array = array;
    }
}
