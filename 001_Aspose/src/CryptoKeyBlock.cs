/*
 * Holds a key of KeySize bytes, filled from a random source, from a byte array or from a stream.
 * Process uses the key with the engine from GetDecryptor: it checks the header and length rules
 * for the chosen mode, then hands the key, a derived block and the buffers to
 * CryptoConstants.Process.
 */
using System;
using System.IO;

internal sealed partial class CryptoKeyBlock : FlagOperand
{
	private Decryptor2 decryptor;

	private readonly byte[] key = new byte[CryptoKeyBlock.KeySize];

	public CryptoKeyBlock(RandomSource3 random)
		: base(true)
	{
		CryptoConstants.GenerateKey(random, this.key);
	}

	/// <summary>
	/// CheckSalt runs inside the chained constructor call, so an array of the wrong length is
	/// rejected before any bytes are copied.
	/// </summary>
	public CryptoKeyBlock(byte[] b)
		: this(CryptoKeyBlock.CheckSalt(b), 0)
	{
	}

	public CryptoKeyBlock(byte[] b, int offset)
		: base(true)
	{
		Buffer.BlockCopy(b, offset, this.key, 0, CryptoKeyBlock.KeySize);
	}

	public CryptoKeyBlock(Stream stream)
		: base(true)
	{
		// A stream that ends before KeySize bytes arrive raises EndOfStreamException instead of
		// leaving part of the key unfilled.
		if (CryptoKeyBlock.KeySize != StreamUtil.ReadFully(stream, this.key))
		{
			throw new EndOfStreamException(StringTable.Get(-301849901));
		}
	}

	public static readonly int KeySize = CryptoConstants.KeyLength;

	public static readonly int IvSize = CryptoConstants.NonceLength;

	public void CopyKeyTo(byte[] b, int offset)
	{
		Buffer.BlockCopy(this.key, 0, b, offset, CryptoKeyBlock.KeySize);
	}

	public byte[] GetKeyCopy()
	{
		return ArrayCopier.Clone(this.key);
	}

	public void Process(CryptoConstants.Mode mode, byte[] header, byte[] input, int inputOffset, int inputLength, byte[] output, int outputOffset)
	{
		Decryptor2 engine = this.GetDecryptor();
		// The block starts zeroed and the engine processes it in place. Each mode then receives
		// the result as its second input after the key.
		byte[] array = new byte[CryptoConstants.BlockLength];
		engine.ProcessBlock(array, 0);
		switch (mode)
		{
		case CryptoConstants.Mode.Plain:
			if (header != null)
			{
				throw new ArgumentOutOfRangeException(StringTable.Get(-301850076));
			}
			CryptoConstants.Process(this.key, 0, array, 0, input, inputOffset, inputLength, output, outputOffset);
			return;
		case CryptoConstants.Mode.WithHeader:
			if (header == null)
			{
				throw new ArgumentNullException(StringTable.Get(-301850095));
			}
			// Headers are limited to 255 bytes here, while Plain mode requires the header to be
			// null.
			if (header.Length > 255)
			{
				throw new ArgumentOutOfRangeException(StringTable.Get(-301850098));
			}
			CryptoConstants.Process(this.key, 0, array, 0, header, input, inputOffset, inputLength, output, outputOffset);
			return;
		case CryptoConstants.Mode.WithHeaderShortTag:
			if (header == null)
			{
				throw new ArgumentNullException(StringTable.Get(-301849989));
			}
			if (header.Length > 255)
			{
				throw new ArgumentOutOfRangeException(StringTable.Get(-301850000));
			}
			// This mode also requires the input to be exactly TagLength bytes and passes no input
			// length on.
			if (CryptoConstants.TagLength != inputLength)
			{
				throw new ArgumentOutOfRangeException(StringTable.Get(-301850003));
			}
			CryptoConstants.Process(this.key, 0, array, 0, header, input, inputOffset, output, outputOffset);
			return;
		default:
			throw new ArgumentOutOfRangeException(StringTable.Get(-301850022));
		}
	}

	private static Decryptor2 CreateDecryptor(byte[] first16)
	{
		return new Decryptor2(CryptoConstants.ExpandKey(first16, 0));
	}

	private static byte[] CheckSalt(byte[] salt)
	{
		if (salt.Length != CryptoKeyBlock.KeySize)
		{
			throw new ArgumentException(StringTable.Get(-301850025) + CryptoKeyBlock.KeySize.ToString(), StringTable.Get(-301849665));
		}
		return salt;
	}
}
