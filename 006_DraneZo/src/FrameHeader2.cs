/*
 * Mutable holder for a frame's flags byte, an int length and a ByteGenerator payload, each with a
 * getter and setter. Nothing here ties the length to the payload.
 */
using System;

internal sealed class FrameHeader2
{
	public byte Flags()
	{
		FrameHeader2 @this = this;
		byte result;
		for (;;)
		{
			result = @this.flags;
			break;
		}
		return result;
	}

	public void SetFlags(byte value)
	{
		this.flags = value;
	}

	public int Length()
	{
		FrameHeader2 @this = this;
		int result;
		for (;;)
		{
			result = @this.length;
			break;
		}
		return result;
	}

	public void SetLength(int value)
	{
		this.length = value;
	}

	public ByteGenerator Payload()
	{
		FrameHeader2 @this = this;
		ByteGenerator result;
		for (;;)
		{
			result = @this.payload;
			break;
		}
		return result;
	}

	public void SetPayload(ByteGenerator value)
	{
		this.payload = value;
	}

	private byte flags;

	private int length;

	private ByteGenerator payload;
}
