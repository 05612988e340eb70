/*
 * Packs fixed-width codes into bytes, most significant bit first, and hands them to the output in
 * chunks of at most 255 bytes, a count that fits the byte passed to FlushBuffer. FinishBlock
 * flushes the buffer, pads the last partial byte with zeros and then passes the block's code to
 * the output.
 */
using System;

internal sealed partial class BitWriter : BitWriterBase2
{
    public BitWriter(imu output, int codeSize)
        : base(codeSize, ubf.hmds)
    {
        axst = new byte[255];
        if (output == null)
            throw new ArgumentNullException(StringTable.xlq(-320344102));
        axsu = output;
    }

    public override void FinishBlock(int code)
    {
        base.FinishBlock(code);
        fhzj(ayww());
        if (axss > 0)
        {
            FlushBuffer(axss);
        }
        axss = 0;
        if (axsr > 0)
        {
            // Leftover bits are shifted to the top of the final byte, so its low bits are zero.
            axst[axss++] = (byte)(axsq << 8 - axsr);
        }
        axsu.__na7ffa64d6a4f5246f269d349(axst, axss);
        axsu.__ne538ae09dbae7ca716031430(code);
        axsr = 0;
        axss = 0;
        axsq = 0;
    }

    protected override int GetMaxCode(int value)
    {
        return value - 1;
    }

    /// <summary>
    /// E.g. a width of 9 bits: nine bits are pending, one byte is emitted from the top eight, and
    /// one bit is kept for the next call.
    /// </summary>
    protected override void WriteBits(int code)
    {
        axsq = axsq << ayxa() | code;
        axsr += ayxa();
        for (; axsr >= 8; axsr -= 8)
        {
            axst[axss++] = (byte)(axsq >> axsr - 8);
            if (axss == axst.Length)
            {
                FlushBuffer(axss);
                axst = new byte[255];
                axss = 0;
            }
        }
    }

    private void FlushBuffer(byte count)
    {
        axsu.__na7ffa64d6a4f5246f269d349(axst, count);
    }
}
