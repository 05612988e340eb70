/*
 * Stores a byte sequence inside a SecureString, one char per byte offset by 1. A read copies the
 * string to unmanaged memory, which is zeroed and freed after every read.
 */
using System.Security;
using System;
using System.Runtime.InteropServices;

internal sealed class SecureByteBuffer : IBufferBase, IDisposable
{
	private SecureString _securedItem = new SecureString();

	public SecureByteBuffer()
	{
	}

	public int GetLength()
	{
		return _securedItem.Length;
	}

	public IBufferBase CreateEmpty()
	{
		return new SecureByteBuffer();
	}

	public void ReadByteAt(int index, out byte item)
	{
		if (index < 0 || index >= GetLength())
		{
			throw new ArgumentOutOfRangeException();
		}

		IntPtr ptr = IntPtr.Zero;
		char ch = '\0';
		try
		{
			ptr = Marshal.SecureStringToGlobalAllocUnicode(_securedItem);
			// The copy is UTF-16, so byte index n sits at offset 2n.
			ch = (char)Marshal.ReadInt16(ptr, index * 2);
			item = DecodeChar(ch, index);
		}
		finally
		{
			SecureMemoryHelper.ClearChar(ref ch);
			if (ptr != IntPtr.Zero)
			{
				Marshal.ZeroFreeGlobalAllocUnicode(ptr);
			}
		}
	}

	public void SetByteAt(int index, ref byte item)
	{
		int length = _securedItem.Length;
		while (true)
		{
			if (length > index)
			{
				_securedItem.SetAt(index, EncodeByte(item, index));
				return;
			}
			if (length == index)
			{
				_securedItem.AppendChar(EncodeByte(item, length));
				break;
			}
			// Writing past the end pads with encoded zeros first: with length 2, index 4 appends
			// zeros at 2 and 3 and then the item.
			_securedItem.AppendChar(EncodeByte(0, length));
			length++;
		}
	}

	private static char EncodeByte(byte item, int index)
	{
		return (char)(item + 1);
	}

	private static byte DecodeChar(char item, int index)
	{
		return (byte)(item - 1);
	}

	public void Clear()
	{
		_securedItem.Clear();
	}

	public void Dispose()
	{
		_securedItem.Dispose();
		_securedItem = null;
	}
}
