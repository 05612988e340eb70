/*
 * Packs codes of egfp() bits into bytes, most significant bit first, and passes them to the qsg
 * output in blocks of up to 255. Finish passes egfl() to dvst, flushes the block, pads leftover
 * bits into a final byte, calls output.agsb and resets all state.
 */
using System;

internal sealed class PackedBitWriter : oym
{
	private byte[] blockBuffer;

	private qsg output;

	private byte blockLength;

	private int pendingBitCount;

	private int pendingBits;

	public PackedBitWriter(qsg gi, int rootCode)
		: base(rootCode, DecodeMode.MsbFirst)
	{
		blockBuffer = new byte[byte.MaxValue];
		if (gi == null)
		{
			throw new ArgumentNullException(StringTable.xmn(-75469330));
		}
		output = gi;
	}

	public override void Finish(int n)
	{
		base.Finish(n);
		dvst(egfl());
		if (blockLength > 0)
		{
			FlushBuffer(blockLength);
		}
		blockLength = 0;
		if (pendingBitCount > 0)
		{
			// Left-aligns the leftover bits: three pending bits 101 shift by 5 to 10100000, and
			// the byte cast drops older bits.
			blockBuffer[blockLength++] = (byte)(pendingBits << 8 - pendingBitCount);
		}
		output.agrz(blockBuffer, blockLength);
		output.agsb(n);
		pendingBitCount = 0;
		blockLength = 0;
		pendingBits = 0;
	}

	protected override int AdjustIndex(int n)
	{
		return n - 1;
	}

	protected override void WriteBits(int bits)
	{
		pendingBits = (pendingBits << egfp()) | bits;
		pendingBitCount += egfp();
		for (; pendingBitCount >= 8; pendingBitCount -= 8)
		{
			// pendingBits is never cleared, so only the byte cast keeps already written bits out
			// of this byte.
			blockBuffer[blockLength++] = (byte)(pendingBits >> pendingBitCount - 8);
			if (blockLength == blockBuffer.Length)
			{
				FlushBuffer(blockLength);
				blockBuffer = new byte[byte.MaxValue];
				blockLength = 0;
			}
		}
	}

	private void FlushBuffer(byte count)
	{
		output.agrz(blockBuffer, count);
	}
}
