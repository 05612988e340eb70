/*
 * Keeps a fixed 32-byte buffer and writes words at fixed offsets: 0, 8 for the 8-byte value, 16
 * for the seed and 20 for the counter. Offsets 24 and 28 are each written by two setters.
 */
using System;

internal sealed class StateBlock
{
	private readonly byte[] buffer = new byte[32];

	internal StateBlock()
	{
	}

	internal StateBlock(uint seed)
	{
		SetSeed(seed);
	}

	internal StateBlock(StateBlock other)
	{
		Array.Copy(other.buffer, 0, buffer, 0, 32);
	}

	internal StateBlock(StateBlock other, uint seed)
	{
		// Only the first 16 bytes are copied, so bytes 16 to 31 carry no copied data; the seed
		// then fills bytes 16 to 19.
		Array.Copy(other.buffer, 0, buffer, 0, 16);
		SetSeed(seed);
	}

	internal void SetFirstWord(uint value)
	{
		ByteConverter2.bujl(value, buffer, 0);
	}

	internal void SetLongField(ulong value)
	{
		ByteConverter2.bujj(value, buffer, 8);
	}

	internal void SetTrailerA(uint value)
	{
		ByteConverter2.bujl(value, buffer, 24);
	}

	internal void SetTrailerB(uint value)
	{
		ByteConverter2.bujl(value, buffer, 28);
	}

	internal uint GetTrailer()
	{
		return ByteConverter2.bujm(buffer, 28);
	}

	internal void SetSeed(uint value)
	{
		ByteConverter2.bujl(value, buffer, 16);
	}

	internal void ResetWithSeed(uint value)
	{
		SetSeed(value);
		ArrayCopier.acro(buffer, 20, 32, 0);
	}

	internal void SetCounter(uint value)
	{
		ByteConverter2.bujl(value, buffer, 20);
	}

	internal uint GetCounter()
	{
		return ByteConverter2.bujm(buffer, 20);
	}

	internal void SetFlagsHigh(uint value)
	{
		ByteConverter2.bujl(value, buffer, 28);
	}

	internal void SetFlagsLow(uint value)
	{
		ByteConverter2.bujl(value, buffer, 24);
	}

	internal byte[] GetBuffer()
	{
		// The live array is returned, so changes a caller makes to it show up in this block.
		return buffer;
	}
}
