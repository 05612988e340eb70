/*
 * Stores bytes in a SecureString, one character per byte, shifting each byte up by one when stored
 * and down by one when read. A read copies the whole string into unmanaged memory, takes one
 * character, and then zeroes and frees the copy. Writing past the end pads the gap with stored
 * zero bytes. GetPosition therefore reports one past the highest index written since the last
 * Clear.
 */
using System;
using System.Diagnostics;
using System.Security;
using System.Runtime.InteropServices;

internal sealed class SecureCharBuffer : IByteStream, IDisposable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private SecureString _inputBuffer;

    public SecureCharBuffer()
    {
        _inputBuffer = new SecureString();
    }

    public int GetPosition()
    {
        return _inputBuffer.Length;
    }

    public IByteStream Clone()
    {
        // Returns a new, empty buffer, and none of the stored bytes are carried over.
        return new SecureCharBuffer();
    }

    public void TryReadByte(int index, out byte result)
    {
        if (index < 0 || index >= GetPosition()) throw new ArgumentOutOfRangeException();

        IntPtr inputBufferPtr = IntPtr.Zero;
        char v = '\0';
        try
        {
            inputBufferPtr = Marshal.SecureStringToGlobalAllocUnicode(_inputBuffer);
            v = (char)Marshal.ReadInt16(inputBufferPtr, index * 2);
            result = FromStoredChar(v, index);
        }
        finally
        {
            VolatileSlot.LoadCounter(ref v);
            if (inputBufferPtr != IntPtr.Zero) Marshal.ZeroFreeGlobalAllocUnicode(inputBufferPtr);
        }
    }

    public void SetByte(int index, ref byte value)
    {
        int count = _inputBuffer.Length;
        while (true)
        {
            if (count > index)
            {
                _inputBuffer.SetAt(index, ToStoredChar(value, index));
                return;
            }
            if (count == index)
            {
                _inputBuffer.AppendChar(ToStoredChar(value, count));
                return;
            }
            // Example: with length 2 and index 4, stored zeros are appended at 2 and 3, and then
            // the value goes at 4.
            _inputBuffer.AppendChar(ToStoredChar((byte)0, count));
            count++;
        }
    }

    private static char ToStoredChar(byte value, int index)
    {
        // Byte 0 is stored as character 1 and byte 255 as 256, so every stored character is
        // non-zero. FromStoredChar takes the one back off.
        return (char)(value + 1);
    }

    private static byte FromStoredChar(char value, int index)
    {
        return (byte)(value - 1);
    }

    public void Clear()
    {
        _inputBuffer.Clear();
    }

    public void Dispose()
    {
        _inputBuffer.Dispose();
        _inputBuffer = null;
    }
}
