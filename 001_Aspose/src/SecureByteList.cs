/*
 * Stores bytes as characters in a SecureString, each kept as its value plus one, and reads them
 * back through a zeroed unmanaged copy. Writing past the end fills the gap with zero bytes, so the
 * list grows to index + 1.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

internal sealed class SecureByteList : WriterBase, IDisposable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private SecureString secureString = new SecureString();

    public SecureByteList()
    {
    }

    public int Count
    {
        get { return secureString.Length; }
    }

    /// <summary>
    /// Returns a new empty list; the stored bytes are not carried over.
    /// </summary>
    public WriterBase Clone()
    {
        return new SecureByteList();
    }

    public void ReadAt(int index, out byte value)
    {
        if (index < 0 || index >= Count)
        {
            throw new ArgumentOutOfRangeException();
        }
        IntPtr pointer = IntPtr.Zero;
        char ch = '\0';
        try
        {
            pointer = Marshal.SecureStringToGlobalAllocUnicode(secureString);
            // Each character takes two bytes in the copy, so index i sits at offset 2i. The copy
            // is zeroed and freed in finally even if the read fails.
            ch = (char)Marshal.ReadInt16(pointer, index * 2);
            value = ToByte(ch, index);
        }
        finally
        {
            SecureUtil.Clear(ref ch);
            if (pointer != IntPtr.Zero)
            {
                Marshal.ZeroFreeGlobalAllocUnicode(pointer);
            }
        }
    }

    public void WriteAt(int index, ref byte value)
    {
        int length = secureString.Length;
        while (true)
        {
            if (length > index)
            {
                secureString.SetAt(index, ToChar(value, index));
                return;
            }
            // Writing at index 5 of a 3-item list appends zeros at 3 and 4, then the value at 5.
            if (length == index)
            {
                secureString.AppendChar(ToChar(value, length));
                return;
            }
            secureString.AppendChar(ToChar(0, length));
            length++;
        }
    }

    private static char ToChar(byte value, int index)
    {
        // Byte 0 is stored as char 1 and byte 255 as char 256, so no stored character is NUL;
        // ToByte subtracts the same one.
        return (char)(value + 1);
    }

    private static byte ToByte(char value, int index)
    {
        return (byte)(value - 1);
    }

    public void Clear()
    {
        secureString.Clear();
    }

    /// <summary>
    /// After Dispose the field is null, so any later call on this list throws.
    /// </summary>
    public void Dispose()
    {
        secureString.Dispose();
        secureString = null;
    }
}
