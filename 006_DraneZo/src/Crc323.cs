/*
 * Computes the reflected CRC-32 with polynomial 0xEDB88320, starting the register at all ones and
 * complementing it on output. Bytes can be fed one at a time through Update, in runs through
 * AppendBytes, or in a single call through the ComputeHash overloads. AppendBytes uses eight
 * lookup tables to fold eight input bytes per step.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class Crc323
{
	internal static readonly uint[] Table;

	private uint _crc;

	static Crc323()
	{
		// Eight 256-entry tables: the first is the byte-wise table, and each entry of a later
		// table is the matching entry of the table before it advanced by one more zero byte.
		Table = new uint[2048];
		uint num = default(uint);
		for (; 256 > num; num++)
		{
			uint num2 = num;
			for (int i = 0; i < 8; i++)
			{
				num2 = (num2 >> 1) ^ ((uint)(int)(-(num2 & 1)) & 0xEDB88320u);
			}
			Table[num] = num2;
		}
		for (; 2048 > num; num++)
		{
			uint num3 = Table[num - 256];
			Table[num] = (num3 >> 8) ^ Table[(byte)num3];
		}
	}

	public Crc323()
	{
		Reset();
	}

	internal uint GetHashValue()
	{
		// With no bytes appended, ~0xFFFFFFFF gives 0.
		return ~_crc;
	}

	public void Reset()
	{
		_crc = uint.MaxValue;
	}

	public void Update(byte value)
	{
		_crc = (_crc >> 8) ^ Table[(byte)_crc ^ value];
	}

	public void AppendBytes(byte[] buffer, int offset, int count)
	{
		// The constructor throws on a null buffer or on an offset and count outside it, so the
		// range is checked before any byte is read.
		new ArraySegment<byte>(buffer, offset, count);
		if (count == 0)
		{
			return;
		}
		uint[] array = Table;
		uint num = _crc;
		while ((offset & 7) != 0 && count != 0)
		{
			num = (num >> 8) ^ array[(byte)num ^ buffer[offset++]];
			count--;
		}
		int num2;
		if (count >= 8)
		{
			// Leaves 8 to 15 bytes for the tail loop: a count of 20 sends 8 bytes through the
			// blocks and 12 through the tail.
			num2 = ((count - 8) & -8);
			count -= num2;
			num2 += offset;
			while (offset != num2)
			{
				num ^= (uint)(buffer[offset] + (buffer[offset + 1] << 8) + (buffer[offset + 2] << 16) + (buffer[offset + 3] << 24));
				uint num3 = (uint)(buffer[offset + 4] + (buffer[offset + 5] << 8) + (buffer[offset + 6] << 16) + (buffer[offset + 7] << 24));
				offset += 8;
				num = array[(byte)num + 1792] ^ array[(byte)(num >>= 8) + 1536] ^ array[(byte)(num >>= 8) + 1280] ^ array[((int)num >>> 8) + 1024] ^ array[(byte)num3 + 768] ^ array[(byte)(num3 >>= 8) + 512] ^ array[(byte)(num3 >>= 8) + 256] ^ array[(int)num3 >>> 8];
			}
		}
		while (count-- != 0)
		{
			num = (num >> 8) ^ array[(byte)num ^ buffer[offset++]];
		}
		_crc = num;
	}

	public static uint ComputeHash(byte[] buffer, int offset, int count)
	{
		Crc323 crc = new Crc323();
		crc.AppendBytes(buffer, offset, count);
		return crc.GetHashValue();
	}

	public static uint ComputeHash(byte[] buffer)
	{
		return ComputeHash(buffer, 0, buffer.Length);
	}

	public static uint ComputeHash(ArraySegment<byte> segment)
	{
		return ComputeHash(segment.Array, segment.Offset, segment.Count);
	}

	public static uint ComputeHash(string text)
	{
		return ComputeHash(text, Encoding.UTF8);
	}

	public static uint ComputeHash(string text, Encoding encoding)
	{
		return ComputeHash(encoding.GetBytes(text));
	}
}
