/*
 * Reads records protected by the inherited cipher layers. The 4-byte length header is deciphered
 * first, to learn how many bytes to read. The whole padded record, header included, is then
 * deciphered again from the start, and the payload after the header is returned.
 */
using System;

internal sealed class LengthPrefixedReader : LayeredCipher
{
	public LengthPrefixedReader(byte[] key, long seed) : base(key, seed)
	{
	}

	public byte[] ReadLengthPrefixed(ByteStream stream, ReadContext context)
	{
		byte[] array = new byte[4];
		LengthPrefixedReader.ReadFully(stream, array, 0, new int?(array.Length));
		// The header must be deciphered on its own to learn the payload length. That length is
		// then padded to the full record size, header included.
		int num = LayeredCipher.ReadInt32(this.ApplyCipherLayers(array, false), 0);
		int count = LayeredCipher.PaddedLengthWithHeader(num);
		byte[] array2 = new byte[count];
		int num2 = count - 4;
		byte[] array3 = new byte[num2];
		LengthPrefixedReader.ReadFully(stream, array3, 0, new int?(num2));
		Buffer.BlockCopy(array, 0, array2, 0, 4);
		Buffer.BlockCopy(array3, 0, array2, 4, num2);
		// The full buffer starts again with the raw header, so the cipher runs over the whole
		// record from its first byte.
		byte[] src = this.ApplyCipherLayers(array2, false);
		byte[] array4 = new byte[num];
		Buffer.BlockCopy(src, 4, array4, 0, num);
		return array4;
	}

	/// <summary>
	/// Deciphers an in-memory record and returns the number of bytes its 4-byte header states,
	/// taken from just after the header.
	/// </summary>
	public byte[] ReadPrefixedBytes(byte[] data)
	{
		byte[] array = this.ApplyCipherLayers(data, false);
		int num = LayeredCipher.ReadInt32(array, 0);
		byte[] array2 = new byte[num];
		Buffer.BlockCopy(array, 4, array2, 0, num);
		return array2;
	}

	private static void ReadFully(ByteStream rs, byte[] bytes, int offset, int? count)
	{
		int num = (count != null) ? count.Value : (bytes.Length - offset);
		int num2;
		while ((num2 = rs.Read(bytes, offset, num)) > 0)
		{
			offset += num2;
			num -= num2;
		}
	}
}
