/*
 * Produces a byte stream of any requested length by running the attached algorithm once per output
 * block. SetInput must run before Transform: it attaches a buffer built from the parameters,
 * stores the IV, fixed input and counter width, and sets the length cap. Each block is computed
 * from the previous block, or from the IV for the first, then an optional counter, then the fixed
 * input.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class CipherBlockStream : IReaderSource, StreamBase
{
	public CipherBlockStream(AlgorithmSpec fd)
	{
		this.algorithm = fd;
		this.blockSize = fd.Length();
		this.block = new byte[this.blockSize];
	}

	public void SetInput(ByteSequenceBase parameters)
	{
		hja spec = parameters as hja;
		if (spec == null)
		{
			throw new ArgumentException(StringTable.xjd(-301795390));
		}
		this.algorithm.Attach(new ByteBuffer9(spec.bifj()));
		this.fixedInput = spec.bifn();
		int counterBits = spec.bifm();
		// counterBits is a bit count, so 32 gives a 4-byte counter; GenerateNext accepts only 1 to
		// 4 bytes.
		this.counter = new byte[counterBits / 8];
		if (spec.bifl())
		{
			// The cap is blockSize << counterBits unless that shift would overflow, in which case
			// it is int.MaxValue; e.g. blockSize 32 has 26 leading zeros, so counterBits 8 gives
			// 8192.
			this.maxLength = ((counterBits >= BitOperations.LeadingZeroCount(this.blockSize)) ? int.MaxValue : (this.blockSize << counterBits));
		}
		else
		{
			this.maxLength = int.MaxValue;
		}
		this.iv = spec.bifk();
		this.useCounter = spec.bifl();
		this.generated = 0;
	}

	[SpecialName]
	public AlgorithmSpec GetReader()
	{
		return this.algorithm;
	}

	[SpecialName]
	public IByteStream Source()
	{
		StreamCodec codec = this.algorithm as StreamCodec;
		if (codec != null)
		{
			return codec.ncx();
		}
		return null;
	}

	public int Transform(byte[] output, int offset, int length)
	{
		// The count spans every call since SetInput, and a request must end strictly below the
		// cap.
		if (this.generated >= this.maxLength - length)
		{
			throw new ProcessingBaseException(StringTable.xjd(-301795546) + this.maxLength.ToString() + StringTable.xjd(-301790749));
		}
		int remaining = length;
		// A non-zero position means the tail of the last block has not been handed out yet, so it
		// goes out first.
		int position = this.generated % this.blockSize;
		if (position != 0)
		{
			int count = Math.Min(this.blockSize - position, remaining);
			Array.Copy(this.block, position, output, offset, count);
			this.generated += count;
			remaining -= count;
			offset += count;
		}
		while (remaining > 0)
		{
			this.GenerateNext();
			int count = Math.Min(this.blockSize, remaining);
			Array.Copy(this.block, 0, output, offset, count);
			this.generated += count;
			remaining -= count;
			offset += count;
		}
		return length;
	}

	private void GenerateNext()
	{
		if (this.generated == 0)
		{
			this.algorithm.ProcessBytes(this.iv, 0, this.iv.Length);
		}
		else
		{
			this.algorithm.ProcessBytes(this.block, 0, this.block.Length);
		}
		if (this.useCounter)
		{
			// GenerateNext only runs at block boundaries, so this is the 1-based block number: 1
			// for the first block, and 2 after 32 bytes with blockSize 32.
			int value = this.generated / this.blockSize + 1;
			int size = this.counter.Length;
			if (size < 1 || size > 4)
			{
				throw new InvalidOperationException(StringTable.xjd(-301795469));
			}
			if (size == 4)
			{
				this.counter[0] = (byte)(value >> 24);
			}
			if (size >= 3)
			{
				this.counter[size - 3] = (byte)(value >> 16);
			}
			if (size >= 2)
			{
				this.counter[size - 2] = (byte)(value >> 8);
			}
			this.counter[size - 1] = (byte)value;
			this.algorithm.ProcessBytes(this.counter, 0, this.counter.Length);
		}
		this.algorithm.ProcessBytes(this.fixedInput, 0, this.fixedInput.Length);
		this.algorithm.DoFinal(this.block, 0);
	}

	private readonly AlgorithmSpec algorithm;

	private readonly int blockSize;

	private byte[] fixedInput;

	private int maxLength;

	private byte[] counter;

	private byte[] iv;

	private bool useCounter;

	private int generated;

	private byte[] block;
}
