/*
 * Packs variable-width codes least-significant-bit first into a byte buffer and writes that buffer
 * to a qsg stream in blocks, each with a count byte at index 0. WriteBits moves whole bytes into
 * the buffer and flushes it when it is full. FinishSegment drains the leftover bytes and bits,
 * writes a trailer, then calls agsb on the stream.
 */
using System;
using DraneZo;

internal partial class BufferedBitWriter : oym
{
    protected BufferedBitWriter(qsg output, int codeSize, int headerSize, DecodeMode mode, int maxCodeSize, DeltaTable table, int options) : base(codeSize, mode, maxCodeSize, table, options)
    {
        bhqt = 1;
        if (output == null)
        {
            throw new ArgumentNullException(StringTable.xmn(-75470779));
        }
        bhqz = output;
        bhqt = headerSize;
        // The buffer holds up to 255 data bytes after headerSize leading bytes, so with a one-byte
        // header the count stored by FlushBuffer fits in a byte.
        bhqv = new byte[255 + bhqt];
        bhqy = bhqt;
        bhqu = bhqv.Length;
    }

    protected byte[] GetBuffer() => bhqv;
    protected qsg GetStream() => bhqz;

    public override void FinishSegment(int segment)
    {
        base.FinishSegment(segment);
        dvst(egfl());
        // If bytes are buffered and leftover bits fit, they become the block's last byte; if the
        // block is full, they go out as a separate block.
        if (bhqy != bhqt)
        {
            if (bhqw != 0)
            {
                if (bhqy < bhqu)
                {
                    var buffer = bhqv;
                    var position = this.bhqy;
                    this.bhqy = position + 1;
                    buffer[position] = (byte)(bhqx & 255);
                    FlushBuffer(bhqy - bhqt);
                }
                else
                {
                    FlushBuffer(bhqy - bhqt);
                    WriteRemainder();
                }
            }
            else
            {
                FlushBuffer(bhqy - bhqt);
            }
        }
        else if (bhqw != 0)
        {
            WriteRemainder();
        }
        WriteTrailer();
        bhqz.agsb(segment);
    }

    protected override void WriteBits(int code)
    {
        code &= egfr();
        // With egfp() at 9 and no pending bits, a code fills bits 0–8, one byte is emitted, and 1
        // bit stays in bhqx for the next code.
        bhqx |= code << bhqw;
        bhqw += egfp();
        while (bhqw >= 8)
        {
            if (bhqy < bhqu)
            {
                bhqv[bhqy++] = (byte)(bhqx & 255);
                bhqx >>= 8;
                bhqw -= 8;
            }
            else
            {
                FlushBuffer(bhqy - bhqt);
                bhqy = bhqt;
            }
        }
    }

    protected virtual void FlushBuffer(int length)
    {
        bhqv[0] = (byte)length;
        bhqz.agrz(bhqv, length + 1);
    }

    /// <summary>
    /// A new byte array is zero-filled, so the trailer is a single zero byte.
    /// </summary>
    protected virtual void WriteTrailer() => bhqz.agrz(new byte[1], 1);

    private void WriteRemainder()
    {
        byte[] block;
        if (bhqt > 0)
        {
            block = new byte[2];
            block[0] = 1;
            block[1] = (byte)(bhqx & 255);
        }
        else
        {
            block = new byte[1];
            block[0] = (byte)(bhqx & 255);
        }
        bhqz.agrz(block, block.Length);
    }
}
