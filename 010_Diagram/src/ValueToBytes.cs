/*
 * Turns values into big-endian bytes and encrypts them. EncryptBytes pads the data to whole input
 * blocks, fills the padding with derived bytes and mixes the buffer with the key through
 * ByteMixer. It then runs each block through the IBlockTransform, whose output block size can
 * differ from its input size.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;

internal static class ValueToBytes
{
	public static byte[] EncryptValue(object value, ulong key, IBlockTransform transform, RandomNumberGenerator random)
	{
		return ValueToBytes.EncryptBytes(ValueToBytes.ToBytes(value), ValueToBytes.UInt64ToBytes(key), transform, random);
	}

	public static byte[] EncryptBytes(byte[] data, byte[] key, IBlockTransform transform, RandomNumberGenerator random)
	{
		int count = data.Length;
		if (count == 0)
		{
			throw new ArgumentException();
		}
		// ProcessBlock() gives the input block size; GetBlockSize gives the output block size.
		int blockSize = transform.ProcessBlock();
		int outputBlockSize = transform.GetBlockSize();
		int remainder = count % blockSize;
		// For 20 bytes with 8-byte blocks: remainder 4, three blocks, a 24-byte buffer.
		int blockCount = (count + blockSize - 1) / blockSize;
		byte[] array;
		if (remainder == 0)
		{
			array = new byte[count];
			Buffer.BlockCopy(data, 0, array, 0, count);
		}
		else
		{
			int iterations = ValueToBytes.GetIterationCount(remainder);
			byte[] bytes = new FallbackDeriveBytes(data, key, iterations).GetBytes(blockSize);
			if (blockCount == 1)
			{
				array = bytes;
			}
			else
			{
				array = new byte[blockSize * blockCount];
				// The derived block fills the last block and the data then overwrites the front,
				// so bytes 20 to 23 keep derived bytes 4 to 7. When the data fits in one block,
				// the derived block itself is the buffer.
				Buffer.BlockCopy(bytes, 0, array, blockSize * (blockCount - 1), blockSize);
			}
			Buffer.BlockCopy(data, 0, array, 0, data.Length);
		}
		// Only the length rounded down to a multiple of 4 is mixed.
		ByteMixer.Mix(array, 0, array.Length / 4 * 4, key);
		byte[] array2 = new byte[transform.GetBlockSize() * blockCount];
		for (int i = 0; i < blockCount; i++)
		{
			transform.ProcessBlock(array, blockSize * i, blockSize, array2, outputBlockSize * i, random);
		}
		return array2;
	}

	private static int GetIterationCount(int remainder)
	{
		if (remainder >= 8)
		{
			return 1;
		}
		return 200;
	}

	/// <summary>
	/// Null and unsupported types throw ArgumentOutOfRangeException; a byte array is returned as
	/// the same instance.
	/// </summary>
	public static byte[] ToBytes(object value)
	{
		if (value is sbyte)
		{
			return new byte[]
			{
				(byte)((sbyte)value)
			};
		}
		if (value is byte)
		{
			return new byte[]
			{
				(byte)value
			};
		}
		if (value is short)
		{
			return ValueToBytes.Int16ToBytes((short)value);
		}
		if (value is ushort)
		{
			return ValueToBytes.UInt16ToBytes((ushort)value);
		}
		if (value is int)
		{
			return ValueToBytes.Int32ToBytes((int)value);
		}
		if (value is uint)
		{
			return ValueToBytes.UInt32ToBytes((uint)value);
		}
		if (value is long)
		{
			return ValueToBytes.Int64ToBytes((long)value);
		}
		if (value is ulong)
		{
			return ValueToBytes.UInt64ToBytes((ulong)value);
		}
		byte[] array = value as byte[];
		if (array != null)
		{
			return array;
		}
		// Strings are checked before IEnumerable, so they are encoded whole as UTF-16
		// little-endian. Enumerables concatenate the bytes of each element, recursively.
		string text = value as string;
		if (text != null)
		{
			return Encoding.Unicode.GetBytes(text);
		}
		IEnumerable enumerable = value as IEnumerable;
		if (enumerable != null)
		{
			MemoryStream memoryStream = new MemoryStream();
			foreach (object obj in enumerable)
			{
				byte[] array2 = ValueToBytes.ToBytes(obj);
				memoryStream.Write(array2, 0, array2.Length);
			}
			return memoryStream.ToArray();
		}
		throw new ArgumentOutOfRangeException("CH419");
	}

	private static byte[] Int16ToBytes(short value)
	{
		return ValueToBytes.UInt16ToBytes((ushort)value);
	}

	private static byte[] UInt16ToBytes(ushort value)
	{
		return new byte[]
		{
			(byte)(value >> 8),
			(byte)value
		};
	}

	private static byte[] Int32ToBytes(int value)
	{
		return ValueToBytes.UInt32ToBytes((uint)value);
	}

	/// <summary>
	/// Most significant byte first: 0x01020304 gives 01 02 03 04. Signed values go through the
	/// unsigned cast, so (short)-1 gives FF FF.
	/// </summary>
	private static byte[] UInt32ToBytes(uint value)
	{
		return new byte[]
		{
			(byte)(value >> 24),
			(byte)(value >> 16),
			(byte)(value >> 8),
			(byte)value
		};
	}

	private static byte[] Int64ToBytes(long value)
	{
		return ValueToBytes.UInt64ToBytes((ulong)value);
	}

	private static byte[] UInt64ToBytes(ulong value)
	{
		return new byte[]
		{
			(byte)(value >> 56),
			(byte)(value >> 48),
			(byte)(value >> 40),
			(byte)(value >> 32),
			(byte)(value >> 24),
			(byte)(value >> 16),
			(byte)(value >> 8),
			(byte)value
		};
	}
}
