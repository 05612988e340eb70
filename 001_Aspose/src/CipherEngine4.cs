/*
 * Triple-DES block cipher built on DesEngine helpers. SetKey splits a 16- or 24-byte key into
 * three DES working keys. TransformBlock passes each 8-byte block through three DES rounds and
 * reverses the key order when decrypting. SetKey must be called before TransformBlock.
 */
using System;

internal sealed class CipherEngine4 : DesEngine
{
	public CipherEngine4()
	{
	}

	public override void SetKey(bool forEncryption, CipherParameters parameters)
	{
		ByteBuffer9 keyParameter = parameters as ByteBuffer9;
		if (!(parameters is ByteBuffer9))
		{
			throw new ArgumentException(StringTable.GetString(-301820151) + StringHelpers.GetTypeName(parameters));
		}
		byte[] keyBytes = keyParameter.GetKey();
		// Only two-key (16 bytes) and three-key (24 bytes) forms are accepted.
		if (keyBytes.Length != 24 && keyBytes.Length != 16)
		{
			throw new ArgumentException(StringTable.GetString(-301820072));
		}
		this.forEncryption = forEncryption;
		byte[] key1 = new byte[8];
		Array.Copy(keyBytes, 0, key1, 0, key1.Length);
		this.workingKey1 = DesEngine.GenerateWorkingKey(forEncryption, key1);
		byte[] key2 = new byte[8];
		Array.Copy(keyBytes, 8, key2, 0, key2.Length);
		// The middle key is built for the opposite direction, which gives the
		// encrypt-decrypt-encrypt sequence.
		this.workingKey2 = DesEngine.GenerateWorkingKey(!forEncryption, key2);
		if (keyBytes.Length == 24)
		{
			byte[] key3 = new byte[8];
			Array.Copy(keyBytes, 16, key3, 0, key3.Length);
			this.workingKey3 = DesEngine.GenerateWorkingKey(forEncryption, key3);
			return;
		}
		// In the 16-byte form the third key reuses the first, so the key order is K1, K2, K1.
		this.workingKey3 = this.workingKey1;
	}

	public override string AlgorithmName()
	{
		return StringTable.GetString(-301820751);
	}

	public override int GetBlockSize()
	{
		return 8;
	}

	public override int TransformBlock(byte[] input, int inputOffset, byte[] output, int outputOffset)
	{
		// A null first key means SetKey has not been called yet.
		if (this.workingKey1 == null)
		{
			throw new InvalidOperationException(StringTable.GetString(-301820756));
		}
		ArgumentChecks.ThrowIfOutOfRange(input, inputOffset, 8, StringTable.GetString(-301825750));
		ArgumentChecks.ThrowIfInvalidRange(output, outputOffset, 8, StringTable.GetString(-301823028));
		// The block is read as two big-endian 32-bit halves and written back in the same layout.
		uint left = ByteConverter2.BigEndianToUInt32(input, inputOffset);
		uint right = ByteConverter2.BigEndianToUInt32(input, inputOffset + 4);
		if (this.forEncryption)
		{
			DesEngine.DesFunc(this.workingKey1, ref left, ref right);
			DesEngine.DesFunc(this.workingKey2, ref left, ref right);
			DesEngine.DesFunc(this.workingKey3, ref left, ref right);
		}
		else
		{
			DesEngine.DesFunc(this.workingKey3, ref left, ref right);
			DesEngine.DesFunc(this.workingKey2, ref left, ref right);
			DesEngine.DesFunc(this.workingKey1, ref left, ref right);
		}
		ByteConverter2.UInt32ToBigEndian(left, output, outputOffset);
		ByteConverter2.UInt32ToBigEndian(right, output, outputOffset + 4);
		return 8;
	}

	private int[] workingKey1;

	private int[] workingKey2;

	private int[] workingKey3;

	private bool forEncryption;
}
