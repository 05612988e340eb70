/*
 * Produces output in 32-byte blocks. Input is absorbed into one digest, which on the first output
 * request yields a seed. Each block is then a new digest over that seed, parameterized by a
 * running counter. An outputLength of 65535 means open-ended output bounded only by MaxBytes,
 * while any smaller value caps the total. ReadBlock and DoFinal write and then reset through
 * Flush, whereas WriteBlock can be called repeatedly to continue the same stream.
 */
using System;

internal sealed class CounterModeStream : IBlockStream, IByteStream
{
	private int outputLength;

	private csq digest;

	private byte[] seed;

	private byte[] block = new byte[32];

	private int blockPosition = 32;

	private int bytesProduced;

	private long blockCount;

	private long counter;

	public CounterModeStream() : this(65535)
	{
	}

	public CounterModeStream(int outputLength) : this(outputLength, null, null, null)
	{
	}

	public CounterModeStream(int outputLength, byte[] key) : this(outputLength, key, null, null)
	{
	}

	public CounterModeStream(int outputLength, byte[] key, byte[] salt, byte[] personalization)
	{
		// 65535 is accepted and is the open-ended setting the parameterless constructor uses.
		if (outputLength < 1 || outputLength > 65535)
		{
			throw new ArgumentException(StringTable.xjd(-301824602));
		}
		this.outputLength = outputLength;
		this.counter = this.InitialCounter();
		this.digest = new csq(32, key, salt, personalization, this.counter);
	}

	public CounterModeStream(CounterModeStream source)
	{
		this.outputLength = source.outputLength;
		this.digest = new csq(source.digest);
		this.seed = ArrayCopier.acrp(source.seed);
		this.block = ArrayCopier.acrp(source.block);
		this.blockPosition = source.blockPosition;
		this.bytesProduced = source.bytesProduced;
		this.blockCount = source.blockCount;
		this.counter = source.counter;
	}

	public string AlgorithmName()
	{
		return StringTable.xjd(-301824532);
	}

	public int Position()
	{
		return this.outputLength;
	}

	public int Length()
	{
		return this.digest.lrn();
	}

	public long MaxBytes()
	{
		// 2^37 bytes, which is 2^32 blocks of 32 bytes.
		return 137438953472L;
	}

	public void ProcessByte(byte input)
	{
		this.digest.lrl(input);
	}

	public void ProcessBytes(byte[] input, int offset, int length)
	{
		this.digest.lrl(input, offset, length);
	}

	public void Flush()
	{
		this.digest.lro();
		this.seed = null;
		// 32 marks the block buffer as spent, so the next WriteBlock computes a new block before
		// copying.
		this.blockPosition = 32;
		this.bytesProduced = 0;
		this.blockCount = 0L;
		this.counter = this.InitialCounter();
	}

	public int DoFinal(byte[] output, int offset)
	{
		return this.ReadBlock(output, offset, this.outputLength);
	}

	public int ReadBlock(byte[] output, int offset, int length)
	{
		int result = this.WriteBlock(output, offset, length);
		this.Flush();
		return result;
	}

	public int WriteBlock(byte[] output, int offset, int length)
	{
		ArgumentChecks.bmuy(output, offset, length, StringTable.xjd(-301823028));
		// The seed is taken from the absorbing digest only once per stream; later writes reuse it
		// until Flush clears it.
		if (this.seed == null)
		{
			this.seed = new byte[this.digest.lrm()];
			this.digest.lrl(this.seed, 0);
		}
		if (this.outputLength != 65535)
		{
			if (this.bytesProduced + length > this.outputLength)
			{
				throw new ArgumentException(StringTable.xjd(-301824547));
			}
		}
		else
		{
			// blockCount << 5 is the number of bytes in blocks already produced, checked against
			// the 2^37 limit.
			if (this.blockCount << 5 >= this.MaxBytes())
			{
				throw new ArgumentException(StringTable.xjd(-301824722));
			}
		}
		for (int i = 0; i < length; i++)
		{
			if (this.blockPosition >= 32)
			{
				// Each block uses a new digest sized by NextBlockSize and parameterized by the
				// current counter, which then advances by one.
				csq blockDigest = new csq(this.NextBlockSize(), 32, this.counter);
				blockDigest.lrl(this.seed, 0, this.seed.Length);
				ArrayCopier.acrp(this.block, (byte)0);
				blockDigest.lrl(this.block, 0);
				this.blockPosition = 0;
				this.counter += 1L;
				this.blockCount += 1L;
			}
			output[offset + i] = this.block[this.blockPosition];
			this.blockPosition++;
			this.bytesProduced++;
		}
		return length;
	}

	string IByteStream.ReadText()
	{
		return this.AlgorithmName();
	}

	void IByteStream.WriteByte(byte input)
	{
		this.ProcessByte(input);
	}

	int IByteStream.ReadBytes(byte[] output, int offset)
	{
		return this.DoFinal(output, offset);
	}

	void IByteStream.WriteBytes(byte[] input, int offset, int length)
	{
		this.ProcessBytes(input, offset, length);
	}

	private int NextBlockSize()
	{
		int result;
		if (this.outputLength == 65535)
		{
			result = 32;
		}
		else
		{
			// With outputLength 40, the first block is 32 bytes and the second is min(32, 40 - 32)
			// = 8.
			result = Math.Min(32, this.outputLength - this.bytesProduced);
		}
		return result;
	}

	private long InitialCounter()
	{
		// Places the length in the upper 32 bits, for example 32 becomes 0x2000000000, and each
		// block then adds 1 to the lower bits.
		return (long)(this.outputLength * 4294967296.0);
	}
}
