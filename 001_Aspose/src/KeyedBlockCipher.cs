/*
 * Implements the RC5 block cipher on 8-byte blocks: Init picks the direction and round count and
 * expands the key into a table of 2 × (rounds + 1) words, and ProcessBlock then encrypts or
 * decrypts one block with that table. Init must run before ProcessBlock, since the table and
 * direction are set only there.
 */
using System;

internal sealed class KeyedBlockCipher : BlockCipher2
{
	public KeyedBlockCipher()
	{
		this.rounds = 12;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public string AlgorithmName()
	{
		return "RC5";
	}

	public int Count()
	{
		return 8;
	}

	public void Init(bool c, CipherParameters e)
	{
		// The round count is set before SetKey because the table's size depends on it; a plain key
		// block keeps the current count, 12 unless an earlier Init changed it.
		SizedByteBlock sizedByteBlock = e as SizedByteBlock;
		if (sizedByteBlock != null)
		{
			this.rounds = sizedByteBlock.GetDeclaredLength();
			this.SetKey(sizedByteBlock.pjv());
		}
		else
		{
			ByteBuffer9 byteBuffer = e as ByteBuffer9;
			if (byteBuffer == null)
			{
				throw new ArgumentException("invalid parameter passed to RC564 init - " + StringHelpers.GetTypeName(e));
			}
			this.SetKey(byteBuffer.pjv());
		}
		this.forEncryption = c;
	}

	public int ProcessBlock(byte[] c, int e, byte[] g, int i)
	{
		if (!this.forEncryption)
		{
			return this.DecryptBlock(c, e, g, i);
		}
		return this.EncryptBlock(c, e, g, i);
	}

	private void SetKey(byte[] c)
	{
		// Packs key bytes little-endian into 32-bit words, e.g. a 5-byte key fills word 0 with
		// bytes 0 to 3 and word 1 with byte 4.
		int[] array = new int[(c.Length + 3) / 4];
		for (int i = 0; i != c.Length; i++)
		{
			array[i / 4] += ((int)(c[i] & byte.MaxValue) << 8 * (i % 4));
		}
		this.expandedKey = new int[2 * (this.rounds + 1)];
		this.expandedKey[0] = KeyedBlockCipher.P32;
		for (int j = 1; j < this.expandedKey.Length; j++)
		{
			this.expandedKey[j] = this.expandedKey[j - 1] + KeyedBlockCipher.Q32;
		}
		// The mixing pass runs three times the longer array: with 12 rounds and a 16-byte key, 3 ×
		// 26 = 78 steps.
		int num2;
		if (array.Length > this.expandedKey.Length)
		{
			num2 = 3 * array.Length;
		}
		else
		{
			num2 = 3 * this.expandedKey.Length;
		}
		int num3 = 0;
		int num4 = 0;
		int num5 = 0;
		int num6 = 0;
		for (int k = 0; k < num2; k++)
		{
			num3 = BitOperations.RotateLeft(this.expandedKey[num5] + num3 + num4, 3);
			this.expandedKey[num5] = num3;
			num4 = BitOperations.RotateLeft(array[num6] + num3 + num4, num3 + num4);
			array[num6] = num4;
			num5 = (num5 + 1) % this.expandedKey.Length;
			num6 = (num6 + 1) % array.Length;
		}
	}

	private int EncryptBlock(byte[] c, int e, byte[] g, int i)
	{
		// Each half first gets one of the first two table words, then each round XORs in the other
		// half, rotates by it and adds the next table word.
		int num = (int)ByteConverter2.bujo(c, e) + this.expandedKey[0];
		int num2 = (int)ByteConverter2.bujo(c, e + 4) + this.expandedKey[1];
		for (int j = 1; j <= this.rounds; j++)
		{
			num = BitOperations.RotateLeft(num ^ num2, num2) + this.expandedKey[2 * j];
			num2 = BitOperations.RotateLeft(num2 ^ num, num) + this.expandedKey[2 * j + 1];
		}
		ByteConverter2.bujk((uint)num, g, i);
		ByteConverter2.bujk((uint)num2, g, i + 4);
		return 8;
	}

	private int DecryptBlock(byte[] c, int e, byte[] g, int i)
	{
		int num = (int)ByteConverter2.bujo(c, e);
		int num2 = (int)ByteConverter2.bujo(c, e + 4);
		// Undoes the rounds in reverse order, subtracting before rotating right, and removes the
		// first two table words last.
		for (int j = this.rounds; j >= 1; j--)
		{
			num2 = (BitOperations.RotateRight(num2 - this.expandedKey[2 * j + 1], num) ^ num);
			num = (BitOperations.RotateRight(num - this.expandedKey[2 * j], num2) ^ num2);
		}
		ByteConverter2.bujk((uint)(num - this.expandedKey[0]), g, i);
		ByteConverter2.bujk((uint)(num2 - this.expandedKey[1]), g, i + 4);
		return 8;
	}

	private int rounds;

	private int[] expandedKey;

	private bool forEncryption;

	private static readonly int P32 = -1209970333;

	private static readonly int Q32 = -1640531527;
}
