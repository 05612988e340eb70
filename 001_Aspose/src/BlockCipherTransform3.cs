/*
 * Wraps and unwraps a short byte string with a block cipher, much like key wrapping. Init fixes
 * the direction, the key and, only when encrypting, the random source, so Wrap and TransformBlock
 * each refuse the other mode. Wrap builds a padded record (length byte, three check bytes, data,
 * random fill) and runs every block through the cipher twice. TransformBlock undoes this in three
 * passes and then validates the record.
 */
using System;

internal sealed class BlockCipherTransform3 : IBinaryCodec
{
	private BlockCipher5 Nsd;

	private CipherKeyParameters Osd;

	private bool _0sd;

	private RandomSource3 Ptd;

	public string AlgorithmName => Nsd.GetUnderlyingCipher().AlgorithmName + StringTable.GetString(-301801147);

	public BlockCipherTransform3(BlockCipher2 g)
	{
		Nsd = new BlockCipher5(g);
	}

	public void Init(bool encryption, CipherParameters key)
	{
		_0sd = encryption;
		RandomSource3 random;
		Osd = KeyConverter2.ExtractParameters(key, out random) as CipherKeyParameters ?? throw new ArgumentException(StringTable.GetString(-301801111), StringTable.GetString(-301801144));
		Ptd = (encryption ? QueryFactory.Create(random) : null);
	}

	public byte[] Wrap(byte[] p1, int p2, int p3)
	{
		if (!_0sd)
		{
			throw new InvalidOperationException(StringTable.GetString(-301799766));
		}
		if (p3 > 255 || p3 < 0)
		{
			throw new ArgumentException(StringTable.GetString(-301799785), StringTable.GetString(-301799697));
		}
		Nsd.Init(true, Osd);
		int blockSize = Nsd.GetBlockSize();
		// The buffer is at least two blocks long, otherwise four header bytes plus data rounded up
		// to whole blocks; with an 8-byte block, p3=5 gives 16, p3=12 gives 16 and p3=13 gives 24.
		byte[] array = ((p3 + 4 < blockSize * 2) ? new byte[blockSize * 2] : (((p3 + 4) % blockSize == 0) ? new byte[p3 + 4] : new byte[((p3 + 4) / blockSize + 1) * blockSize]));
		array[0] = (byte)p3;
		Array.Copy(p1, p2, array, 4, p3);
		Ptd.SeedRange(array, p3 + 4, array.Length - (p3 + 4));
		// Each check byte is the complement of a data byte; TransformBlock compares them after
		// decryption.
		array[1] = (byte)(~array[4]);
		array[2] = (byte)(~array[5]);
		array[3] = (byte)(~array[6]);
		for (int i = 0; i < array.Length; i += blockSize)
		{
			Nsd.ProcessBlock(array, i, array, i);
		}
		for (int j = 0; j < array.Length; j += blockSize)
		{
			Nsd.ProcessBlock(array, j, array, j);
		}
		return array;
	}

	public byte[] TransformBlock(byte[] p1, int p2, int p3)
	{
		if (_0sd)
		{
			throw new InvalidOperationException(StringTable.GetString(-301798607));
		}
		int blockSize = Nsd.GetBlockSize();
		// A valid record is always at least two blocks long, as Wrap guarantees.
		if (p3 < 2 * blockSize)
		{
			throw new PaddingException(StringTable.GetString(-301799708));
		}
		byte[] array = new byte[p3];
		byte[] array2 = new byte[blockSize];
		Array.Copy(p1, p2, array, 0, p3);
		Array.Copy(p1, p2, array2, 0, array2.Length);
		// The first ciphertext block serves as the parameter block for decrypting every later
		// block.
		Nsd.Init(false, new CipherKeyParameters(Osd.GetParameters(), array2));
		for (int i = blockSize; i < array.Length; i += blockSize)
		{
			Nsd.ProcessBlock(array, i, array, i);
		}
		// After that pass the last block becomes the parameter block for decrypting block zero.
		Array.Copy(array, array.Length - array2.Length, array2, 0, array2.Length);
		Nsd.Init(false, new CipherKeyParameters(Osd.GetParameters(), array2));
		Nsd.ProcessBlock(array, 0, array, 0);
		Nsd.Init(false, Osd);
		for (int j = 0; j < array.Length; j += blockSize)
		{
			Nsd.ProcessBlock(array, j, array, j);
		}
		// A length byte larger than the space after the header marks a bad record; the copy is
		// clamped so it cannot overrun.
		bool flag = array[0] > array.Length - 4;
		byte[] array3;
		if (flag)
		{
			array3 = new byte[array.Length - 4];
		}
		else
		{
			array3 = new byte[array[0]];
		}
		Array.Copy(array, 4, array3, 0, array3.Length);
		int num = 0;
		for (int k = 0; k != 3; k++)
		{
			byte b = (byte)(~array[1 + k]);
			num |= b ^ array[4 + k];
		}
		// The decrypted buffer is cleared before any error is raised.
		Array.Clear(array, 0, array.Length);
		if ((num != 0) | flag)
		{
			throw new PaddingException(StringTable.GetString(-301799730));
		}
		return array3;
	}
}
