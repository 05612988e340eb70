/*
 * Wraps a caller-supplied byte array without copying it. It exposes the array's length, indexed
 * access, and stream reads and writes over ranges of it.
 */
using System;
using System.IO;

internal sealed class ByteBuffer4 : DisposableBase, IBinaryBuffer, IIndexedCollection2
{
	private byte[] buffer;

	public ByteBuffer4(byte[] data)
	{
		if (data == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-844909139));
		}
		buffer = data;
	}

	/// <summary>
	/// Returns the live array, so changes made through it show up in this buffer.
	/// </summary>
	internal byte[] GetBuffer()
	{
		byte[] result = buffer;
		return result;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int Length()
	{
		int result = buffer.Length;
		return result;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public long LongLength()
	{
		long result = buffer.Length;
		return result;
	}

	public byte this[int index]
	{
		get
		{
			byte result = buffer[index];
			return result;
		}
		set
		{
			buffer[index] = value;
		}
	}

	public byte this[long index]
	{
		get
		{
			byte result = buffer[index];
			return result;
		}
	}

	public void Write(Stream stream)
	{
		WriteRange(stream, 0L, Length());
	}

	public void WriteRange(Stream stream, long offset, long count)
	{
		// Offset and count are cast to int, so ranges must fit within the int range.
		stream.Write(buffer, (int)offset, (int)count);
	}

	public int ReadRange(Stream stream, long offset, long count)
	{
		int result = stream.Read(buffer, (int)offset, (int)count);
		return result;
	}

	public void Truncate(int length)
	{
		if (length != buffer.Length)
		{
			// Array.Resize swaps in a new array, so an array returned earlier by GetBuffer no
			// longer tracks this buffer. A larger length pads the new array with zeros.
			Array.Resize(ref buffer, length);
		}
	}

	protected override void DisposeManaged()
	{
		buffer = null;
		base.DisposeManaged();
	}
}
