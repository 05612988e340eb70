/*
 * Keeps a growable byte array inside a SecureString, storing each byte as a char one greater than
 * its value so no stored char is '\0'. A read copies the string to unmanaged memory only long
 * enough to fetch one char, then zeroes and frees that copy. A write past the end fills the gap
 * with encoded zeros.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

internal sealed class SecureStringBuffer : ISecureByteBuffer, IDisposable
{
    private SecureString secureString = new SecureString();

    public int Length =>
        secureString.Length;

    public ISecureByteBuffer CreateNew() =>
        new SecureStringBuffer();

    public void ReadAt(int index, out byte value)
    {
        if (index < 0 || index >= Length)
        {
            throw new ArgumentOutOfRangeException();
        }

        IntPtr pointer = IntPtr.Zero;
        char character = '\0';
        try
        {
            pointer = Marshal.SecureStringToGlobalAllocUnicode(secureString);
            // Each UTF-16 char takes two bytes in the unmanaged copy, so byte index n is read at
            // offset n * 2.
            character = (char)Marshal.ReadInt16(pointer, index * 2);
            value = Decode(character, index);
        }
        finally
        {
            VolatileHelper.VolatileRead(ref character);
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
                secureString.SetAt(index, Encode(value, index));
                return;
            }

            // Example: with length 2, WriteAt(4, 7) appends encoded zeros at 2 and 3, then the
            // encoded 7 at 4.
            if (length == index)
            {
                secureString.AppendChar(Encode(value, length));
                return;
            }

            secureString.AppendChar(Encode(0, length));
            length++;
        }
    }

    private static char Encode(byte value, int index) =>
        (char)(value + 1);

    private static byte Decode(char value, int index) =>
        (byte)(value - 1);

    public void Clear() =>
        secureString.Clear();

    public void Dispose()
    {
        secureString.Dispose();
        secureString = null;
    }
}
