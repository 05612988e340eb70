/*
 * Keeps a growable byte array inside a SecureString, storing each byte as one char offset by one.
 * Reads briefly copy the string into unmanaged memory, take one char, and then zero and free that
 * memory.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

internal sealed class SecureCharBuffer : IByteAccessor, IDisposable
{
    private SecureString buffer = new SecureString();

    public SecureCharBuffer()
    {
    }

    public int Length
    {
        get
        {
            return this.buffer.Length;
        }
    }

    public IByteAccessor CreateNew()
    {
        return new SecureCharBuffer();
    }

    public void ReadByte(int index, out byte value)
    {
        if (index < 0 || index >= this.Length)
        {
            throw new ArgumentOutOfRangeException();
        }

        IntPtr pointer = IntPtr.Zero;
        char character = '\0';
        try
        {
            pointer = Marshal.SecureStringToGlobalAllocUnicode(this.buffer);
            // Each UTF-16 char takes 2 bytes, so byte index i is read from offset i * 2.
            character = (char)Marshal.ReadInt16(pointer, index * 2);
            value = Decode(character, index);
        }
        finally
        {
            // The local copy of the char is wiped even when the read throws.
            MemoryWiper.Wipe(ref character);
            if (pointer != IntPtr.Zero)
            {
                Marshal.ZeroFreeGlobalAllocUnicode(pointer);
            }
        }
    }

    /// <summary>
    /// Writing past the end pads with encoded zero bytes. For example, if the length is 2 and the
    /// index is 4, Encode(0) is appended at positions 2 and 3, then the value at 4.
    /// </summary>
    public void WriteByte(int index, ref byte value)
    {
        int length = this.buffer.Length;
        while (true)
        {
            if (length > index)
            {
                this.buffer.SetAt(index, Encode(value, index));
                break;
            }

            if (length == index)
            {
                this.buffer.AppendChar(Encode(value, length));
                break;
            }

            this.buffer.AppendChar(Encode(0, length));
            length++;
        }
    }

    private static char Encode(byte value, int index)
    {
        // Stores value + 1, so byte 0 becomes char 1 and byte 255 becomes char 256. Decode
        // subtracts the same 1.
        return (char)(value + 1);
    }

    private static byte Decode(char value, int index)
    {
        return (byte)(value - 1);
    }

    public void Clear()
    {
        this.buffer.Clear();
    }

    public void Dispose()
    {
        this.buffer.Dispose();
        // After this, the buffer is null, so any further call fails.
        this.buffer = null;
    }
}
