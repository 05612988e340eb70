/*
 * Runs a 16-byte block cipher under a base class that supplies the mode of operation, and hands
 * each whole-buffer encrypt or decrypt to AesCore helpers. Initialize must be called before
 * EncryptBlocks or DecryptBlocks, because both read the AesCipherState it stores. That state's
 * bfgx() value chooses between byte processing and 16-bit word processing.
 */
using System;

internal sealed class AesEngineAdapter : BlockCipherBase4
{
	public AesEngineAdapter()
		: this(ConfigSource.thz())
	{
	}

	public AesEngineAdapter(BlockCipher2 cipher)
		: base(cipher)
	{
		// Only a 16-byte block size is accepted; any other size throws before the mode checks run.
		if (cipher.Count() != 16)
		{
			throw new ArgumentException(aze.xjd(-301793911), aze.xjd(-301793822));
		}
		if (BlockCipherBase4.bxqc(CipherModes.blbv) || BlockCipherBase4.bxqc(CipherModes.blbw))
		{
			throw new InvalidOperationException(aze.xjd(-301793825));
		}
	}

	public override void Initialize(bool forEncryption, CipherParameters parameters)
	{
		bxqa = forEncryption;
		bxqb = (AesCipherState)parameters;
		// The inner cipher's direction comes from the negated bfgy() result of the state, not from
		// forEncryption, which is only kept in bxqa.
		bxpz.Init(!bxqb.bfgy(), (CipherParameters)bxqb.bfgw());
	}

	protected override int EncryptBlocks(byte[] input, int inOff, int length, byte[] output, int outOff)
	{
		byte[] array;
		// Above 256 the input is read as 16-bit units, so length must be even: for example, 10
		// bytes become 5 ushorts, and the processed ushorts are turned back into bytes.
		if (bxqb.bfgx() > 256)
		{
			if ((length & 1) != 0)
			{
				throw new ArgumentException(aze.xjd(-301793991));
			}
			ushort[] array2 = ByteConverter2.bujj(input, inOff, length / 2);
			ushort[] array3 = AesCore.anxv(bxpz, bxqb.bfgx(), bxqb.bfgz(), array2, 0, array2.Length);
			array = ByteConverter2.bujj(array3, 0, array3.Length);
		}
		else
		{
			array = AesCore.anxw(bxpz, bxqb.bfgx(), bxqb.bfgz(), input, inOff, length);
		}
		// Exactly length bytes are copied to output and returned, so the helper's result must be
		// at least that long or Array.Copy throws.
		Array.Copy(array, 0, output, outOff, length);
		return length;
	}

	protected override int DecryptBlocks(byte[] input, int inOff, int length, byte[] output, int outOff)
	{
		byte[] array;
		if (bxqb.bfgx() > 256)
		{
			if ((length & 1) != 0)
			{
				throw new ArgumentException(aze.xjd(-301793991));
			}
			ushort[] array2 = ByteConverter2.bujj(input, inOff, length / 2);
			ushort[] array3 = AesCore.anxt(bxpz, bxqb.bfgx(), bxqb.bfgz(), array2, 0, array2.Length);
			array = ByteConverter2.bujj(array3, 0, array3.Length);
		}
		else
		{
			array = AesCore.anxt(bxpz, bxqb.bfgx(), bxqb.bfgz(), input, inOff, length);
		}
		Array.Copy(array, 0, output, outOff, length);
		return length;
	}
}
