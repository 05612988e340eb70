/// <summary>
/// Transform spreads the bits of every index below 2^dimensionZ over dimensionZ byte planes, runs
/// each plane in place through ProcessBlock, and gathers bit i of every plane back into K[i].
/// ProcessBlock loads 1024 bytes into 128 ulongs and applies 25 stages of masked conditional swaps,
/// with strides rising to 64 and falling back, each stage taking its masks from one 512-byte block
/// of table.
/// </summary>
internal sealed class BitslicedCipher : BitPermutationBase
{
	internal BitslicedCipher(int num1, int num2, int num3)
		: base(num1, num2, num3)
	{
	}

	/// <summary>
	/// Exchanges bits between words j and j+2^r inside each 64-word half wherever the mask bit is
	/// set: with num=(x^y)&amp;m, x^num and y^num trade exactly the masked bits. For r=1 the pairs
	/// are (0,2),(1,3),(4,6) and so on; each call uses 64 mask words, two per j, and X needs 128
	/// entries.
	/// </summary>
	internal static void SwapHalfPlanes(ulong[] X, ulong[] RK, int r)
	{
		int j;
		ulong num;
		int a;
		int count;
		int x2 = 0;
		a = 1 << r;
		count = 0;
		while (count < 64)
		{
			for (j = count; j < count + a; j++)
			{
				num = X[j] ^ X[j + a];
				num &= RK[x2++];
				X[j] ^= num;
				X[j + a] ^= num;
				num = X[64 + j] ^ X[64 + j + a];
				num &= RK[x2++];
				X[64 + j] ^= num;
				X[64 + j + a] ^= num;
			}
			count += a * 2;
		}
	}

	/// <summary>
	/// The same masked swap over all 128 words at once, pairing j with j+2^r; r=6 gives stride 64,
	/// and 64 mask words are used.
	/// </summary>
	internal static void SwapFullPlanes(ulong[] X, ulong[] RK, int r)
	{
		int j, count, a;
		ulong num;
		int x2 = 0;
		a = 1 << r;
		count = 0;
		while (count < 128)
		{
			for (j = count; j < count + a; j++)
			{
				num = X[j] ^ X[j + a];
				num &= RK[x2++];
				X[j] ^= num;
				X[j + a] ^= num;
			}
			count += a * 2;
		}
	}

	internal void ProcessBlock(byte[] C, byte[] table, int dir)
	{
		int i, count, offset;
		ulong[] R, L, Rin;
		int df;
		int start = 0;

		offset = 0;
		R = new ulong[128];
		L = new ulong[128];
		Rin = new ulong[64];
		ulong[] Lin = new ulong[64];
		if (dir == 0)
		{
			offset = (audy * 2) + 40;
			df = 0;
		}
		else
		{
			// For a nonzero dir the 25 mask blocks are read in reverse: the first stage reads
			// block 24, and since each read advances 512 bytes, df=-1024 lands on the previous
			// block.
			offset = (audy * 2) + 40 + 24 * 512;
			df = -1024;
		}

		i = 0;
		while (i < 64)
		{
			R[i] = BinaryFieldHelper.ReadUInt64(C, start + i * 16);
			R[i + 64] = BinaryFieldHelper.ReadUInt64(C, start + i * 16 + 8);
			i++;
		}
		BitPermutationBase.ApplyTransform(L, R, 0);
		BitPermutationBase.ApplyTransform(L, R, 64);

		for (count = 0; count <= 6; count++)
		{
			for (i = 0; i < 64; i++)
			{
				Rin[i] = BinaryFieldHelper.ReadUInt64(table, offset);
				offset += 8;
			}
			offset += df;
			BitPermutationBase.ApplyTransform(Lin, Rin);
			SwapFullPlanes(L, Lin, count);
		}
		BitPermutationBase.ApplyTransform(R, L, 0);
		BitPermutationBase.ApplyTransform(R, L, 64);

		for (count = 0; count <= 5; count++)
		{
			for (i = 0; i < 64; i++)
			{
				Rin[i] = BinaryFieldHelper.ReadUInt64(table, offset);
				offset += 8;
			}
			offset += df;
			SwapHalfPlanes(R, Rin, count);
		}
		for (count = 4; count >= 0; count--)
		{
			for (i = 0; i < 64; i++)
			{
				Rin[i] = BinaryFieldHelper.ReadUInt64(table, offset);
				offset += 8;
			}
			offset += df;
			SwapHalfPlanes(R, Rin, count);
		}
		BitPermutationBase.ApplyTransform(L, R, 0);
		BitPermutationBase.ApplyTransform(L, R, 64);

		for (count = 6; count >= 0; count--)
		{
			for (i = 0; i < 64; i++)
			{
				Rin[i] = BinaryFieldHelper.ReadUInt64(table, offset);
				offset += 8;
			}
			offset += df;
			BitPermutationBase.ApplyTransform(Lin, Rin);
			SwapFullPlanes(L, Lin, count);
		}
		BitPermutationBase.ApplyTransform(R, L, 0);
		BitPermutationBase.ApplyTransform(R, L, 64);
		i = 0;
		while (i < 64)
		{
			BinaryFieldHelper.WriteUInt64(C, start + i * 16, R[i]);
			BinaryFieldHelper.WriteUInt64(C, start + i * 16 + 8, R[64 + i]);
			i++;
		}
	}

	internal override void Transform(ushort[] K, byte[] table)
	{
		byte[][] bits = new byte[dimensionZ][];
		int i, j;
		for (i = 0; i < dimensionZ; i++)
		{
			for(j=0;j<(1<<dimensionZ)/8;j++)
			{
				bits[i] = new byte[(1 << dimensionZ) / 8];
			}
		}

		for (i = 0; i < (1 << dimensionZ); i++)
		{
			ushort t = BinaryFieldHelper.RotateLeft16((ushort)i, dimensionZ);
			for (j = 0; j < dimensionZ; j++)
			{
				// Bit j of t goes to bit i%8 of byte i/8 in plane j, so plane j holds bit j of
				// every rotated index.
				bits[j][i / 8] |= (byte)(((t >> j) & 1) << (i % 8));
			}
		}
		for (j = 0; j < dimensionZ; j++)
		{
			ProcessBlock(bits[j], table, 0);
		}

		for (i = 0; i < dimensionX; i++)
		{
			K[i] = 0;
			for (j = dimensionZ - 1; j >= 0; j--)
			{
				K[i] <<= 1;
				K[i] |= (ushort)((bits[j][i / 8] >> (i % 8)) & 1);
			}
		}
	}
}
