/*
 * Computes a table-driven cyclic redundancy checksum over streams, buffers or single bytes. The
 * running value is kept in register and the byte count in totalBytesRead. The constructor builds
 * the 256-entry table from the polynomial; reverse selects a most-significant-bit-first table and
 * update step, otherwise a least-significant-bit-first one is used. The register starts at all
 * ones, the reported checksum is its complement, and Reset restores the start value. ShiftChecksum
 * folds the checksum of a following block into the register using GF(2) matrix powers.
 */
using System;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

using Aspose.Font;

[System.Runtime.InteropServices.GuidAttribute("ebc25cf6-9120-4283-b972-0e5520d0000C")]
[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
[System.Runtime.InteropServices.ComVisible(true)]
internal sealed class ReadTracker
{
	private uint polynomial;
	private long totalBytesRead;
	private bool reverseBits;
	private uint[] table;
	private uint register = (uint)0xffffffffu;

	public ReadTracker(int polynomialValue, bool reverse)
	{
		reverseBits = reverse;
		polynomial = (uint)polynomialValue;
		GenerateLookupTable();
	}

	public long GetByteCount()
	{
		return totalBytesRead;
	}

	public int GetChecksum()
	{
		return (int)(~register);
	}

	public int ComputeChecksum(System.IO.Stream input)
	{
		return ComputeChecksumAndCopy(input, null);
	}

	public int ComputeChecksumAndCopy(System.IO.Stream input, System.IO.Stream output)
	{
		if (input == null)
		{
			throw new System.Exception(StringDecoder.GetString(1905172962));
		}

		byte[] buffer = new byte[8192];
		int bufferSize = buffer.Length;

		// Only the byte count is reset here. register keeps any earlier state, so Reset must be
		// called first for a fresh checksum.
		totalBytesRead = 0;
		int count = input.Read(buffer, 0, bufferSize);
		// Each chunk is copied to output, when one is given. The final zero-length read also
		// reaches output.Write, with count 0.
		if (output != null) output.Write(buffer, 0, count);

		while (count > 0)
		{
			Update(buffer, 0, count);
			count = input.Read(buffer, 0, bufferSize);
			if (output != null) output.Write(buffer, 0, count);
		}

		return (int)~register;

	}

	public int UpdateChecksum(int crc, byte value)
	{
		return ComputeTableStep((uint)crc, value);
	}

	internal int ComputeTableStep(uint crc, byte value)
	{
		// A single stateless step of the least-significant-bit-first update, applied to the
		// caller's crc rather than to register.
		return (int)(table[(int)((crc ^ value) & 0xff)] ^ (uint)(crc >> 8));

	}

	public void Update(byte[] block, int offset, int count)
	{
		if (block == null)
		{
			throw new System.Exception(StringDecoder.GetString(1905173003));
		}
		for (int i = 0; i < count; i++)
		{
			int index = offset + i;
			byte value = block[index];
			if (reverseBits)
			{
				uint temp = (register >> 24) ^ value;
				register = (register << 8) ^ table[(int)temp];
			}
			else
			{
				uint temp = (register & 0xff) ^ value;
				register = (register >> 8) ^ table[(int)temp];
			}
		}
		totalBytesRead += count;
	}

	public void UpdateByte(byte value)
	{
		// Unlike Update, this method and UpdateByteRepeated do not add to totalBytesRead.
		if (reverseBits)
		{
			uint temp = ((register >> 24) ^ value);
			register = (register << 8) ^ table[(int)temp];
		}
		else
		{
			uint temp = ((register & 0xff) ^ value);
			register = (register >> 8) ^ table[(int)temp];
		}
	}

	public void UpdateByteRepeated(byte value, int repeatCount)
	{
		while ((repeatCount-- > 0))
		{
			if (reverseBits)
			{
				uint temp = ((register >> 24) ^ value);
				register = (register << 8) ^ table[(int)(temp >= 0 ? temp : temp + 0x100)];
			}
			else
			{
				uint temp = ((register & 0xff) ^ value);
				register = (register >> 8) ^ table[(int)(temp >= 0 ? temp : temp + 0x100)];
			}
		}
	}

	private static uint ReverseBits(uint data)
	{
		uint result = data;

		//# swap odd and even bits
		result = ((result & 0x55555555u) << 1) | ((result >> 1) & 0x55555555u);
		//# swap consecutive pairs
		result = ((result & 0x33333333u) << 2) | ((result >> 2) & 0x33333333u);
		//# swap nibbles ...
		result = ((result & 0x0F0F0F0Fu) << 4) | ((result >> 4) & 0x0F0F0F0Fu);
		// After the bit swaps within each byte, this reverses the byte order, which completes a
		// full 32-bit reversal.
		result = (((result << 24) | ((result & 0x0000FF00u) << 8)) | ((result >> 8) & 0x0000FF00u) | (result >> 24));
		return result;
	}

	private static byte ReverseBits(byte data)
	{
		uint mask;
		uint low, high;

		int spread = (int)(data * 131586);
		mask = 17055760;
		low = (uint)(spread & mask);
		high = (uint)(((spread << 2) & (mask << 1)));
		return (byte)((16781313 * (low + high)) >> 24);
	}

	private void GenerateLookupTable()
	{
		table = new uint[256];
		byte index = (byte)0;
		uint entry;
		do
		{
			entry = (uint)index;
			// Eight shift-and-xor steps per index give the right-shifting remainder. In reverse
			// mode, both the index and the entry are bit-reversed so the table suits the
			// left-shifting update.
			for (byte bit = (byte)8; bit > 0; --bit)
			{
				if ((entry & 1) == 1)
				{
					entry = (entry >> 1) ^ polynomial;
				}
				else
				{
					entry >>= 1;
				}
			}
			if (reverseBits)
			{
				table[ReverseBits(index)] = ReverseBits(entry);
			}
			else
			{
				table[index] = entry;
			}
			index += (byte)1;

		} while (index != 0);
	}

	/// <summary>
	/// Multiplies a 32-row matrix by a bit vector over GF(2): each set bit n of vector xors in row
	/// n. Example: vector 0b101 gives matrix[0] ^ matrix[2].
	/// </summary>
	private uint MatrixTimes(uint[] matrix, uint vector)
	{
		uint sum = 0;
		int row = 0;
		while (vector != 0)
		{
			if ((vector & 1) == 1)
			{
				sum ^= matrix[row];
			}
			vector >>= 1;
			++row;
		}
		return sum;
	}

	private void MatrixSquare(uint[] square, uint[] matrix)
	{
		for (int i = 0; i < 32; i++)
		{
			square[i] = MatrixTimes(matrix, matrix[i]);
		}
	}

	public void ShiftChecksum(int crc, int length)
	{
		uint[] even, odd, current;
		uint remaining;

		even = new uint[32];
		odd = new uint[32];
		// odd starts as the operator for one zero bit, with the polynomial in row 0 and single
		// shifted bits in the other rows. Two squarings make it the four-bit operator, so the
		// first squaring in the loop yields the operator for one byte.
		current = odd;

		// A zero length leaves register unchanged.
		if (length == 0) return;
		uint crc1 = ~register;
		uint crc2 = (uint)crc;
		current[0] = polynomial;
		uint row = 1;

		for (int i = 1; i < 32; i++)
		{
			current[i] = row;
			row <<= 1;
		}

		MatrixSquare(even, current);
		MatrixSquare(current, even);

		remaining = (uint)length;

		do
		{
			MatrixSquare(even, current);
			// Each set bit of length applies the operator for that power-of-two count of zero
			// bytes, with the two arrays taking turns as source and square. Example: length 3
			// applies the 1-byte and the 2-byte operators.
			if ((remaining & 1) == 1)
			{
				crc1 = MatrixTimes(even, crc1);
			}
			remaining >>= 1;
			if (remaining == 0)
			{
				break;
			}
			MatrixSquare(current, even);
			if ((remaining & 1) == 1)
			{
				crc1 = MatrixTimes(current, crc1);
			}
			remaining >>= 1;
		} while (remaining != 0);

		// Once crc1 has been advanced past length zero bytes, xoring in crc gives the combined
		// checksum, which is stored back complemented.
		crc1 ^= crc2;
		register = ~crc1;
	}

	public void Reset()
	{
		register = 0xffffffffu;
	}
}
