/*
 * Derives the shared size parameters of a cipher core in the base constructor from a block size,
 * radix, round count, heights and tweak count. The hashing and derivation steps are left to the
 * abstract Compute and Derive overloads. The nested cores differ in the primitives they build:
 * DefaultCipherCore chooses them by block size, while BufferedCipherCore uses a 256 SizedDigest
 * and a block-sized buffer.
 */
using System;
using Aspose.Cells;

internal abstract partial class CipherCore
{
	internal sealed partial class DefaultCipherCore : CipherCore
	{
		private StreamCodec codec;

		private CounterModeTransform transform;

		private byte[] codecBuffer;

		private IByteStream digest;

		private byte[] digestBuffer;

		private IByteStream primaryDigest;

		private byte[] primaryBuffer;

		private CounterModeCipher firstCipher;

		private CounterModeCipher secondCipher;

		public DefaultCipherCore(int blockSize, int radix, int rounds, int treeHeight, int tweaks, int totalHeight)
			: base(blockSize, radix, rounds, treeHeight, tweaks, totalHeight)
		{
			primaryDigest = new CipherTwo();
			primaryBuffer = new byte[primaryDigest.Position()];
			// A 16-byte block selects CipherTwo for the digest, codec and transform, and any other
			// size selects CipherOne. primaryDigest is CipherTwo either way, and each buffer is
			// sized from its primitive's Position or ncz.
			if (blockSize == 16)
			{
				digest = new CipherTwo();
				codec = new StreamCodec(new CipherTwo());
				transform = new CounterModeTransform(new CipherTwo());
			}
			else
			{
				digest = new CipherOne();
				codec = new StreamCodec(new CipherOne());
				transform = new CounterModeTransform(new CipherOne());
			}
			codecBuffer = new byte[codec.ncz()];
			digestBuffer = new byte[digest.Position()];
		}
	}

	internal sealed partial class BufferedCipherCore : CipherCore
	{
		private readonly IBlockStream blockStream;

		private readonly byte[] buffer;

		public BufferedCipherCore(int blockSize, int radix, int rounds, int treeHeight, int tweaks, int totalHeight)
			: base(blockSize, radix, rounds, treeHeight, tweaks, totalHeight)
		{
			blockStream = new SizedDigest(256);
			buffer = new byte[blockSize];
		}
	}

	private static readonly byte[] zeroBlock = new byte[128];

	internal readonly int blockSize;

	internal readonly int radix;

	internal readonly int bitsPerDigit;

	internal readonly int roundKeyLength;

	internal readonly int wordCount;

	internal readonly int checksumWords;

	internal readonly int rounds;

	internal readonly int treeHeight;

	internal readonly int tweaks;

	internal readonly int totalHeight;

	internal readonly int blocksPerChunk;

	internal readonly int workingSize;

	public abstract void Compute(byte[] p0);

	public abstract void Compute(StateBlock p0, byte[] p1, int p2);

	public abstract void Compute(StateBlock p0, byte[] p1, int p2, byte[] p3, int p4);

	public abstract void Derive(StateBlock p0, byte[] p1, int p2, byte[] p3, int p4);

	public abstract RawRecord Compute(byte[] p0, int p1, byte[] p2, byte[] p3, byte[] p4, int p5, int p6);

	public abstract void Compute(StateBlock p0, byte[] p1, byte[] p2, int p3);

	public abstract void Derive(StateBlock p0, byte[] p1, byte[] p2, int p3);

	public abstract void Compute(byte[] p0, byte[] p1, byte[] p2, int p3, int p4, byte[] p5, int p6);

	internal CipherCore(int blockSize, int radix, int rounds, int treeHeight, int tweaks, int totalHeight)
	{
		this.blockSize = blockSize;
		// Radix 16 gives 4 bits per digit, twice as many words as block bytes, and 2, 3 or 4
		// checksum words for blocks up to 8, 136 and 256 bytes. Radix 256 gives one word per byte
		// with 1 or 2 checksum words. Blocks over 256 bytes, or any other radix, throw
		// ArgumentException.
		if (radix == 16)
		{
			bitsPerDigit = 4;
			wordCount = 8 * this.blockSize / bitsPerDigit;
			if (this.blockSize <= 8)
			{
				checksumWords = 2;
			}
			else if (this.blockSize <= 136)
			{
				checksumWords = 3;
			}
			else
			{
				if (this.blockSize > 256)
				{
					throw new ArgumentException(StringTable.xjd(-301858777));
				}
				checksumWords = 4;
			}
		}
		else
		{
			if (radix != 256)
			{
				throw new ArgumentException(StringTable.xjd(-301858714));
			}
			bitsPerDigit = 8;
			wordCount = 8 * this.blockSize / bitsPerDigit;
			if (this.blockSize <= 1)
			{
				checksumWords = 1;
			}
			else
			{
				if (this.blockSize > 256)
				{
					throw new ArgumentException(StringTable.xjd(-301858777));
				}
				checksumWords = 2;
			}
		}
		this.radix = radix;
		roundKeyLength = wordCount + checksumWords;
		this.rounds = rounds;
		this.treeHeight = treeHeight;
		this.tweaks = tweaks;
		this.totalHeight = totalHeight;
		// This is integer division: totalHeight 10 with rounds 2 gives 5, and zero rounds throws
		// DivideByZeroException.
		blocksPerChunk = totalHeight / rounds;
		// Example: block 32, radix 16, tweaks 1, treeHeight 5, totalHeight 10 and rounds 2 give
		// roundKeyLength 67 and workingSize (1 + 6 + 10 + 134) * 32 = 4832.
		workingSize = (1 + this.tweaks * (1 + this.treeHeight) + this.totalHeight + this.rounds * roundKeyLength) * this.blockSize;
	}
}
