/// <summary>
/// Stores bytes in a SecureString, one char per byte, shifted up by one when written and back down
/// when read. WriteAt grows the string as needed, ReadAt copies it out only long enough to read one
/// char, and Clear and Dispose empty or release it.
/// </summary>
internal sealed class SecureStringBuffer : ByteSequenceBase, System.IDisposable
{
    private System.Security.SecureString buffer = new System.Security.SecureString();

    public SecureStringBuffer()
    {
    }

    public int Length
    {
        get
        {
            return buffer.Length;
        }
    }

    public ByteSequenceBase Clone()
    {
        return new SecureStringBuffer();
    }

    /// <summary>
    /// Reading copies the whole string into unmanaged memory, and the finally block zeroes and
    /// frees that copy even if decoding throws.
    /// </summary>
    public void ReadAt(int index, out byte value)
    {
        if (index < 0 || index >= Length)
        {
            throw new System.ArgumentOutOfRangeException();
        }
        var pointer = System.IntPtr.Zero;
        char character = (char)0;
        try
        {
            pointer = System.Runtime.InteropServices.Marshal.SecureStringToGlobalAllocUnicode(buffer);
            character = (char)System.Runtime.InteropServices.Marshal.ReadInt16(pointer, index * 2);
            value = Decode(character, index);
        }
        finally
        {
            VolatileSync.Refresh(ref character);
            if (pointer != System.IntPtr.Zero)
            {
                System.Runtime.InteropServices.Marshal.ZeroFreeGlobalAllocUnicode(pointer);
            }
        }
    }

    public void WriteAt(int index, ref byte value)
    {
        var length = buffer.Length;
        while (true)
        {
            // Writing past the end pads the gap with encoded zeros: with length 2 and index 4,
            // zeros go to 2 and 3 and then the value goes to 4.
            if (length > index)
            {
                buffer.SetAt(index, Encode(value, index));
                return;
            }
            if (length == index)
            {
                buffer.AppendChar(Encode(value, length));
                return;
            }
            buffer.AppendChar(Encode((byte)0, length));
            length++;
        }
    }

    private static char Encode(byte value, int index)
    {
        var source = value;
        // Byte 0 becomes char 1 and byte 255 becomes char 256, so no stored char is zero, and
        // Decode subtracts the one again.
        var encoded = (ushort)(source + 1);
        return (char)encoded;
    }

    private static byte Decode(char value, int index)
    {
        var source = value;
        var decoded = (byte)(source - 1);
        return decoded;
    }

    public void Clear()
    {
        buffer.Clear();
    }

    public void Dispose()
    {
        buffer.Dispose();
        buffer = null;
    }
}
