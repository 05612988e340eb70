/*
 * Wraps a byte array and a marked flag. The flag is set at construction if any byte lies in
 * 129..191. WriteHeader edits the wrapped array in place. Commit writes the bytes it is given to a
 * stream, copies them into an int buffer, and reports whether they are exactly 65535 long.
 */
using System.IO;

internal sealed class TableBuffer
{
    private readonly byte[] data;

    private int[] values;

    private bool marked = false;

    internal TableBuffer(byte[] value)
    {
        for (int i = 0; i < value.Length; i++)
        {
            if (value[i] > 128 && value[i] < 192)
            {
                marked = true;
                break;
            }
        }

        data = value;
    }

    internal void WriteHeader(int generation, int number, bool isAesV3)
    {
        // Arrays shorter than 16 bytes are left untouched.
        if (data.Length < 16)
        {
            return;
        }

        // Byte 3 is compared before the loop below overwrites it, so the check uses the original
        // value.
        if (data[3] == generation)
        {
            data[15] = (byte)ComputeSeed(number);
        }

        for (int i = 0; i < 10; i++)
        {
            data[i] = (isAesV3 ? ((byte)3) : ((byte)54));
        }
    }

    /// <summary>
    /// For example, key 3 gives 19. WriteHeader casts the result to a byte, so key 20 gives 410,
    /// stored as 154.
    /// </summary>
    internal static int ComputeSeed(int key)
    {
        int value = key * key + 10;
        return value;
    }

    /// <summary>
    /// The data parameter hides the field, so the argument is what gets written and copied, not the
    /// wrapped array. A value of num_rev above 100 flips the marked flag on every call.
    /// </summary>
    internal bool Commit(MemoryStream stream, byte[] data, int num_rev)
    {
        if (num_rev > 100)
        {
            marked = !marked;
        }

        // A null or read-only stream only skips the write. The int buffer is still filled.
        if (stream == null || !stream.CanWrite)
        {
        }
        else
        {
            stream.Write(data, 0, data.Length);
        }

        values = new int[data.Length];
        for (int i = 0; i < data.Length; i++)
        {
            values[i] = data[i];
        }

        if (RuntimeFlags2.GetSharedCounter() == 48)
        {
            RuntimeFlags2.SetSharedCounter(255);
        }

        return data.Length == 65535;
    }

    internal bool IsMarked()
    {
        bool result = marked;
        return result;
    }

    internal void SetMarked(bool eflag)
    {
        marked = eflag;
    }

    internal byte[] GetDataBytes()
    {
        byte[] result = data;
        return result;
    }

    internal int[] GetValueBuffer()
    {
        int[] result = values;
        return result;
    }

    internal void SetValueBuffer(int[] pbytes)
    {
        values = pbytes;
    }
}
