/// <summary>
/// Encrypts or decrypts 8-byte blocks with IDEA. Init expands the key into 52 16-bit subkeys and
/// inverts them for decryption, and ProcessBlock runs eight rounds plus an output transform using
/// those subkeys. Init must be called before ProcessBlock, and the workingKey it sets serves every
/// later block until Init runs again.
/// </summary>
internal sealed class IdeaCipher : BlockCipher2
{
	private int[] workingKey;

	public void Init(bool forEncryption, CipherParameters parameters)
	{
		ByteBuffer9 keyBuffer = parameters as ByteBuffer9;
		if (keyBuffer == null)
		{
			throw new System.ArgumentException(StringTable.Decode(-301797929) + StringHelpers.GetTypeName(parameters));
		}
		workingKey = GenerateWorkingKey(forEncryption, keyBuffer.GetKey());
	}

	public string AlgorithmName
	{
		get
		{
			return StringTable.Decode(-301793114);
		}
	}

	public int Count()
	{
		return 8;
	}

	public int ProcessBlock(byte[] input, int inOff, byte[] output, int outOff)
	{
		if (workingKey == null)
		{
			throw new System.InvalidOperationException(StringTable.Decode(-301798112));
		}
		ArgumentChecks.CheckInputBuffer(input, inOff, 8, StringTable.Decode(-301825750));
		ArgumentChecks.CheckOutputBuffer(output, outOff, 8, StringTable.Decode(-301823028));
		ProcessBlockCore(workingKey, input, inOff, output, outOff);
		return 8;
	}

	/// <summary>
	/// Multiplies modulo 65537, with 0 standing for 65536. Example: 0x8000 * 2 = 0x10000 has low
	/// half 0 and high half 1, so 0 - 1 + 1 = 0, which encodes 65536. When x is 0, 65536 * y is -y,
	/// which gives 65537 - y.
	/// </summary>
	private int Mul(int x, int y)
	{
		if (x == 0)
		{
			x = 65537 - y;
		}
		else if (y == 0)
		{
			x = 65537 - x;
		}
		else
		{
			// The product can exceed the int range, but it fits in 32 bits, so reading the high
			// half through uint keeps the split correct.
			int num = x * y;
			y = num & 0xFFFF;
			x = (int)((uint)num >> 16);
			x = y - x + ((y < x) ? 1 : 0);
		}
		return x & 0xFFFF;
	}

	private void ProcessBlockCore(int[] key, byte[] input, int inOff, byte[] output, int outOff)
	{
		int num = ByteConverter2.ReadUInt16(input, inOff);
		int num2 = ByteConverter2.ReadUInt16(input, inOff + 2);
		int num3 = ByteConverter2.ReadUInt16(input, inOff + 4);
		int num4 = ByteConverter2.ReadUInt16(input, inOff + 6);
		int num5 = 0;
		// Each of the 8 rounds uses 6 subkeys, 48 in all, which leaves 4 for the output transform.
		for (int j = 0; j < 8; j++)
		{
			num = Mul(num, key[num5++]);
			num2 += key[num5++];
			num2 &= 0xFFFF;
			num3 += key[num5++];
			num3 &= 0xFFFF;
			num4 = Mul(num4, key[num5++]);
			int num6 = num2;
			int num7 = num3;
			num3 ^= num;
			num2 ^= num4;
			num3 = Mul(num3, key[num5++]);
			num2 += num3;
			num2 &= 0xFFFF;
			num2 = Mul(num2, key[num5++]);
			num3 += num2;
			num3 &= 0xFFFF;
			num ^= num2;
			num4 ^= num3;
			num2 ^= num7;
			num3 ^= num6;
		}
		// The middle words are written swapped to undo the last round's swap, and the ushort casts
		// reduce the additions modulo 65536.
		ByteConverter2.WriteUInt16((ushort)Mul(num, key[num5++]), output, outOff);
		ByteConverter2.WriteUInt16((ushort)(num3 + key[num5++]), output, outOff + 2);
		ByteConverter2.WriteUInt16((ushort)(num2 + key[num5++]), output, outOff + 4);
		ByteConverter2.WriteUInt16((ushort)Mul(num4, key[num5]), output, outOff + 6);
	}

	/// <summary>
	/// Keys shorter than 16 bytes are left-padded with zeros, and only the first 16 bytes are used.
	/// Each later subkey takes bits from two earlier ones, so each group of eight is the 128-bit
	/// key rotated left by 25 bits.
	/// </summary>
	private static int[] ExpandKey(byte[] key)
	{
		int[] array = new int[52];
		if (key.Length < 16)
		{
			byte[] array2 = new byte[16];
			System.Array.Copy(key, 0, array2, array2.Length - key.Length, key.Length);
			key = array2;
		}
		for (int i = 0; i < 8; i++)
		{
			array[i] = ByteConverter2.ReadUInt16(key, i * 2);
		}
		for (int j = 8; j < 52; j++)
		{
			if ((j & 7) < 6)
			{
				array[j] = ((array[j - 7] & 0x7F) << 9 | (array[j - 6] >> 7)) & 0xFFFF;
			}
			else if ((j & 7) == 6)
			{
				array[j] = ((array[j - 7] & 0x7F) << 9 | (array[j - 14] >> 7)) & 0xFFFF;
			}
			else
			{
				array[j] = ((array[j - 15] & 0x7F) << 9 | (array[j - 14] >> 7)) & 0xFFFF;
			}
		}
		return array;
	}

	/// <summary>
	/// Uses the extended Euclidean algorithm for the inverse modulo 65537. 0 and 1 are their own
	/// inverses, since 0 stands for 65536, which is -1.
	/// </summary>
	private static int MulInv(int x)
	{
		if (x < 2)
		{
			return x;
		}
		int num = 1;
		int num2 = 65537 / x;
		int num3 = 65537 % x;
		while (num3 != 1)
		{
			int num4 = x / num3;
			x %= num3;
			num = (num + num2 * num4 & 0xFFFF);
			if (x == 1)
			{
				return num;
			}
			num4 = num3 / x;
			num3 %= x;
			num2 = (num2 + num * num4 & 0xFFFF);
		}
		return (1 - num2) & 0xFFFF;
	}

	/// <summary>
	/// Example: 1 becomes 0xFFFF, since 1 + 0xFFFF wraps to 0.
	/// </summary>
	private static int AddInv(int x)
	{
		return (0 - x) & 0xFFFF;
	}

	/// <summary>
	/// Builds the decryption subkeys from the end backwards: multiplicative keys are inverted and
	/// additive keys negated. In the middle rounds the two additive keys swap places, while the
	/// round's two mixing keys are copied unchanged.
	/// </summary>
	private static int[] InvertKey(int[] key)
	{
		int[] array = new int[52];
		int num = 0;
		int num2 = 52;
		int num3 = MulInv(key[num++]);
		int num4 = AddInv(key[num++]);
		int num5 = AddInv(key[num++]);
		int num6 = MulInv(key[num++]);
		array[--num2] = num6;
		array[--num2] = num5;
		array[--num2] = num4;
		array[--num2] = num3;
		for (int i = 1; i < 8; i++)
		{
			num3 = key[num++];
			num4 = key[num++];
			array[--num2] = num4;
			array[--num2] = num3;
			num3 = MulInv(key[num++]);
			num4 = AddInv(key[num++]);
			num5 = AddInv(key[num++]);
			num6 = MulInv(key[num++]);
			array[--num2] = num6;
			array[--num2] = num4;
			array[--num2] = num5;
			array[--num2] = num3;
		}
		num3 = key[num++];
		num4 = key[num++];
		array[--num2] = num4;
		array[--num2] = num3;
		num3 = MulInv(key[num++]);
		num4 = AddInv(key[num++]);
		num5 = AddInv(key[num++]);
		num6 = MulInv(key[num]);
		array[--num2] = num6;
		array[--num2] = num5;
		array[--num2] = num4;
		array[--num2] = num3;
		return array;
	}

	private static int[] GenerateWorkingKey(bool forEncryption, byte[] userKey)
	{
		int[] array = ExpandKey(userKey);
		if (!forEncryption)
		{
			return InvertKey(array);
		}
		return array;
	}
}
