/// <summary>
/// Writes each row to the decoder and counts calls; after rowBytes calls it pads when rowBytes &lt;
/// paddedRowBytes, then restarts the count.
/// </summary>
internal sealed class BlockBufferWriter : ImageDataReader
{
    public override void ReadRow(byte[] row)
    {
        decoder.Write(row);
        rowOffset++;

        if (rowOffset == rowBytes)
        {
            if (rowBytes < paddedRowBytes)
            {
                PadRow();
            }

            rowOffset = 0;
        }
    }
}
