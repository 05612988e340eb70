/*
 * Builds a FilterFactory record with code atnj from the reader's bbtf data parsed by
 * DerSequence.btpp.
 */
using Aspose.Cells.Charts;
using Aspose.Cells.Rendering;
using Aspose.Cells;

internal sealed class TokenBinaryRecord : FilterFactory
{
    public TokenBinaryRecord(RecordReader2 reader) : base(RecordCode.atnj, (Chain)ElementGroup.FromElement((WritableContent)DerSequence.btpp(reader.bbtf())))
    {
    }
}
