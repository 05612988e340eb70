internal sealed partial class FastPathRowCopier : PixelConverter
{
	protected override void InitializeFastPath()
	{
		// fmik records whether cqpv equals cqqa, the source row step, which the single-block copy
		// requires.
		fmik = cqpv == cqqa;
	}

	protected override void CopyRowsFast(byte[] source, int sourceOffset, int bitOffset, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		// A row spans width * cqqd bits starting at bitOffset. For example, bitOffset 0, width 10
		// and cqqd 8 give firstByte 0, lastByte 9 and count 10.
		int lastByte = (bitOffset + width * cqqd - 1) / 8;
		int firstByte = bitOffset / 8;
		if (fmik && height > 1 && firstByte == 0 && lastByte == cqqb)
		{
			System.Buffer.BlockCopy(source, sourceOffset, destination, destinationOffset, destinationStride * height);
			return;
		}
		int count = lastByte - firstByte + 1;
		int rowStart = sourceOffset;
		for (int row = 0; row < height; row++)
		{
			System.Buffer.BlockCopy(source, rowStart, destination, row * destinationStride + destinationOffset, count);
			rowStart += cqqa;
		}
	}
}
