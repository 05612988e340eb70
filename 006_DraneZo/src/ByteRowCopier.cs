internal sealed partial class ByteRowCopier : PixelConverterBase
{
    public ByteRowCopier()
    {
    }
    protected override void UpdateBlockCopyFlag()
    {
        // Whole-buffer copying is only considered when source and destination rows have the same
        // length.
        useBlockCopy = (TargetStride == SourceStride);
    }
    protected override void CopyRowBlocks(byte[] source, int sourceOffset, int bitOffset, int width, int rowCount, byte[] destination, int destinationOffset, int destinationStride)
    {
        int row;
        int sourceIndex;
        int lastByte;
        int firstByte;
        int byteCount;
        // These are the indexes of the last and first bytes a row touches. With bitOffset 3, width
        // 10 and 1 bit per pixel, lastByte is (3 + 10 - 1) / 8 = 1 and firstByte is 0, which gives
        // a byteCount of 2.
        lastByte = ((bitOffset + (width * BitsPerPixel)) - 1) / 8;
        firstByte = (bitOffset / 8);
        // The single BlockCopy is taken only when there are several rows and each row spans from
        // byte 0 to LastRowByteIndex.
        if (((useBlockCopy && (rowCount > 1)) && (firstByte == 0)) && (lastByte == LastRowByteIndex))
        {
            System.Buffer.BlockCopy(source, sourceOffset, destination, destinationOffset, destinationStride * rowCount);
            return;
        }

        byteCount = ((lastByte - firstByte) + 1);
        sourceIndex = sourceOffset;
        for (row = 0; row < rowCount; row++)
        {
            System.Buffer.BlockCopy(source, sourceIndex, destination, ((row * destinationStride) + destinationOffset), byteCount);
            sourceIndex += SourceStride;
        }
    }
}
