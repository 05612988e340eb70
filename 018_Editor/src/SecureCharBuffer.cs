/*
 * Holds a growable byte sequence inside a SecureString, storing each byte as the character value
 * byte + 1. TryReadByte copies the string to unmanaged memory just long enough to read one UTF-16
 * unit, then zeroes and frees the copy. ReadByteInto writes a byte at any index, padding any gap
 * first.
 */
using System;
using System.Security;
using System.Runtime.InteropServices;

internal sealed class SecureCharBuffer : IByteReader, IDisposable
{
    #region Internal

    private SecureString secureString;

    #region Get and set

    public SecureCharBuffer()
    {
        secureString = new SecureString();
    }

    public int Length
    {
        get { return secureString.Length; }
    }

    public IByteReader CreateNew()
    {
        return new SecureCharBuffer();
    }

    /// <summary>
    /// Throws for an index outside 0..Length−1. Each character occupies two bytes, so it is read at
    /// offset index × 2.
    /// </summary>
    public void TryReadByte(int index, out byte value)
    {
        if (index < 0 || index >= Length)
        {
            throw new ArgumentOutOfRangeException();
        }

        IntPtr pointerToInsecureString = IntPtr.Zero;
        char c = '\0';
        try
        {
            pointerToInsecureString = Marshal.SecureStringToGlobalAllocUnicode(secureString);

            c = (char)Marshal.ReadInt16(pointerToInsecureString, index * 2);

            value = Value(c, index);
        }
        finally
        {
            VolatileCopy.CopyVolatile(ref c);
            if (pointerToInsecureString != IntPtr.Zero)
            {
                Marshal.ZeroFreeGlobalAllocUnicode(pointerToInsecureString);
            }
        }
    }

    /// <summary>
    /// Despite its name, this stores `value`. An index past the end is padded with stored zero
    /// bytes first. Example: at length 2, writing index 4 appends zeros at 2 and 3, then the value
    /// at 4.
    /// </summary>
    public void ReadByteInto(int index, ref byte value)
    {
        int length = secureString.Length;

        while (true)
        {
            if (length > index)
            {
                secureString.SetAt(index, Value(value, index));
                break;
            }
            if (length == index)
            {
                secureString.AppendChar(Value(value, length));
                break;
            }
            secureString.AppendChar(Value(0, length));

            length++;
        }
    }

    /// <summary>
    /// The byte-to-character mapping adds one, so byte 0 is stored as character 1 and byte 255 as
    /// character 256. The other overload subtracts one.
    /// </summary>
    private static char Value(byte value, int index)
    {
        return (char)(value + 1);
    }

    private static byte Value(char value, int index)
    {
        return (byte)(value - 1);
    }

    #endregion Get and set

    public void Clear()
    {
        secureString.Clear();
    }

    public void Dispose()
    {
        secureString.Dispose();
        secureString = null;
    }

    #endregion Internal
}
