/*
 * Holds a small mutable state record, a constructor that sets starting values, and CopyFrom, which
 * duplicates another instance into this one.
 */
using System;

internal sealed class ContextState2
{
	internal ContextState2()
	{
		this.Primary = 5;
		this.Secondary = 5;
		this.Threshold = 255;
		this.Counter = 1;
		this.Flag = 0;
		this.Phase = 0;
		this.Extra = 0;
	}

	internal void CopyFrom(ContextState2 other)
	{
		this.Primary = other.Primary;
		this.Secondary = other.Secondary;
		this.Threshold = other.Threshold;
		// Counter is reset to 0 on copy instead of copied, while the constructor starts it at 1.
		this.Counter = 0;
		this.Flag = other.Flag;
		this.Phase = other.Phase;
		this.Extra = other.Extra;
		this.Buffer = new byte[16];
		// other.Buffer must already hold at least 16 bytes, because the constructor never assigns
		// Buffer.
		Array.Copy(other.Buffer, 0, this.Buffer, 0, 16);
	}

	internal byte Primary;

	internal byte Secondary;

	internal byte[] Buffer;

	internal short Threshold;

	internal int Counter;

	internal byte Flag;

	internal byte Phase;

	internal byte Extra;
}
