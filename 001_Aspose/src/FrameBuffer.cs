/// <summary>
/// Sizes and allocates Buffer for one frame from PayloadSize and PreviousSize, writes a header
/// whose layout depends on isRaw and the parser's format, and leaves PayloadSize as the next write
/// offset.
/// </summary>
internal sealed class FrameBuffer
{
	internal int PayloadSize;

	internal int PreviousSize;

	internal byte[] Buffer;

	internal bool PendingFlag;

	public FrameBuffer()
	{
	}

	public FrameBuffer(byte[] buffer)
	{
		Buffer = buffer;
	}

	internal void WriteFrameHeader(FormulaParser3 parser, bool isRaw)
	{
		if (PendingFlag)
		{
			if (!parser.IsStructuredRef)
			{
				PendingFlag = false;
			}
		}
		else if (parser.IsStructuredRef)
		{
			PayloadSize += 4;
		}
		if (isRaw)
		{
			Buffer = new byte[PayloadSize + PreviousSize];
			PreviousSize = PayloadSize;
			PayloadSize = 0;
		}
		else if (parser.IsLegacyFormat)
		{
			Buffer = new byte[PayloadSize + PreviousSize + 2];
			ValueConverter.WriteInt16(Buffer, 0, (short)PayloadSize);
			PreviousSize = PayloadSize + 2;
			PayloadSize = 2;
		}
		else
		{
			// Example with IsStructuredRef set and PendingFlag clear, PayloadSize 10+4 and
			// PreviousSize 6: the 28-byte buffer gets 14 at offset 0 and 6 at 18. PreviousSize
			// becomes 22, and the offset ends at 8 after bytes 25 and 1 and two skipped bytes.
			Buffer = new byte[PayloadSize + PreviousSize + 8];
			ValueConverter.WriteInt32(Buffer, 0, PayloadSize);
			ValueConverter.WriteInt32(Buffer, PayloadSize + 4, PreviousSize);
			PreviousSize = PayloadSize + 8;
			PayloadSize = 4;
		}
		if (!PendingFlag && parser.IsStructuredRef)
		{
			Buffer[PayloadSize++] = 25;
			Buffer[PayloadSize++] = 1;
			PayloadSize += 2;
		}
	}
}
