/*
 * Combines several symmetric algorithms into one SymmetricAlgorithm whose key size is the sum of
 * theirs. The constructor sorts a copy of the algorithms by block size and forces each into ECB
 * mode with no padding. It then advertises the largest block size and the summed key size as the
 * only legal sizes. CreateEncryptor and CreateDecryptor check the key and IV lengths, then hand
 * the sorted algorithms, key and IV to CascadeTransform.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using System.Text;

internal sealed partial class CascadeCipher : SymmetricAlgorithm
{
	private readonly SymmetricAlgorithm[] algorithms;

	private readonly int minBlockSize;

	public CascadeCipher(params SymmetricAlgorithm[] A_0)
	{
		// Cloning keeps the sort from reordering the caller's array.
		A_0 = (SymmetricAlgorithm[])A_0.Clone();
		// Ascending by block size, so index 0 has the smallest block and the last index the
		// largest.
		Array.Sort(A_0, (SymmetricAlgorithm left, SymmetricAlgorithm right) => left.BlockSize.CompareTo(right.BlockSize));
		algorithms = A_0;
		int num = 0;
		SymmetricAlgorithm[] array = A_0;
		foreach (SymmetricAlgorithm symmetricAlgorithm in array)
		{
			// Keys of 256 and 128 bits give a key size of exactly 384, the only length
			// CreateTransform accepts.
			num += symmetricAlgorithm.KeySize;
			symmetricAlgorithm.Mode = CipherMode.ECB;
			symmetricAlgorithm.Padding = PaddingMode.None;
		}
		base.BlockSizeValue = A_0[A_0.Length - 1].BlockSize;
		base.LegalBlockSizesValue = new KeySizes[1]
		{
			new KeySizes(base.BlockSizeValue, base.BlockSizeValue, 0)
		};
		base.KeySizeValue = num;
		base.LegalKeySizesValue = new KeySizes[1]
		{
			new KeySizes(num, num, 0)
		};
		// Kept separately because the IV is checked against the smallest block size, not the
		// advertised BlockSize.
		minBlockSize = A_0[0].BlockSize;
		base.Mode = CipherMode.ECB;
		base.Padding = PaddingMode.None;
	}

	public int GetBlockSize()
	{
		return minBlockSize;
	}

	public override byte[] IV
	{
		get
		{
			return base.IV;
		}
		set
		{
			base.IVValue = (byte[])value.Clone();
		}
	}

	public override ICryptoTransform CreateDecryptor(byte[] A_0, byte[] A_1)
	{
		return CreateTransform(A_0, A_1, false);
	}

	public override ICryptoTransform CreateEncryptor(byte[] A_0, byte[] A_1)
	{
		return CreateTransform(A_0, A_1, true);
	}

	private ICryptoTransform CreateTransform(byte[] A_0, byte[] A_1, bool A_2)
	{
		if (A_0.Length * 8 != KeySize)
		{
			throw new ArgumentException(StringTable2.GetString(1901582320), StringTable2.GetString(1901582312));
		}
		// With blocks of 64 and 128 bits, the IV must be 8 bytes even though BlockSize reports
		// 128.
		if (A_1.Length * 8 != GetBlockSize())
		{
			throw new ArgumentException(StringTable2.GetString(1901582229), StringTable2.GetString(1901582218));
		}
		return new CascadeTransform(algorithms, A_0, A_1, A_2);
	}

	/// <summary>
	/// Not supported, so the IV must always be assigned by the caller.
	/// </summary>
	public override void GenerateIV()
	{
		throw new NotSupportedException();
	}

	public override void GenerateKey()
	{
		throw new NotSupportedException();
	}
}
