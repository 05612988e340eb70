/*
 * Packs codes of ayxa() bits into bytes, lowest bit first, and writes them to an imu output in
 * blocks that each start with their byte count. PutBits stores finished bytes after the header
 * space and sends a block whenever the buffer fills. WriteValue flushes what is left, writes a
 * single zero byte and then passes value to the output.
 */
using System;

internal partial class BitWriterBase : BitWriterBase2
{
    protected BitWriterBase(imu output, int bitCount, int headerLength, ubf encoding, int valueCount, wcj table, int flags)
        : base(bitCount, encoding, valueCount, table, flags)
    {
        dwzo = 1;
        if (output == null)
            throw new ArgumentNullException(StringTable.xlq(-320345009));
        dwzu = output;
        dwzo = headerLength;
        // With headerLength 1 the buffer holds a count byte plus 255 data bytes, so every block
        // count fits in one byte.
        dwzq = new byte[255 + dwzo];
        dwzt = dwzo;
        dwzp = dwzq.Length;
    }

    protected byte[] GetBuffer()
    {
        return dwzq;
    }

    protected imu GetOutputStream()
    {
        return dwzu;
    }

    public override void WriteValue(int value)
    {
        base.WriteValue(value);
        fhzj(ayww());
        if (dwzt != dwzo)
        {
            if (dwzr != 0)
            {
                if (dwzt < dwzp)
                {
                    dwzq[dwzt++] = (byte)(dwzs & 0xff);
                    WriteBufferedBytes(dwzt - dwzo);
                }
                else
                {
                    WriteBufferedBytes(dwzt - dwzo);
                    WriteLastByte();
                }
            }
            else
            {
                WriteBufferedBytes(dwzt - dwzo);
            }
        }
        else if (dwzr != 0)
        {
            WriteLastByte();
        }
        WriteEndMarker();

        dwzu.__ne538ae09dbae7ca716031430(value);
    }

    protected override void PutBits(int bits)
    {
        bits &= ayxc();
        // Example: pending bits 101 with dwzr 3, then a 5-bit code 11000, make dwzs 11000101 and
        // dwzr 8, so one byte is stored.
        dwzs |= bits << dwzr;
        dwzr += ayxa();
        while (dwzr >= 8)
        {
            if (dwzt < dwzp)
            {
                dwzq[dwzt++] = (byte)(dwzs & 0xff);
                dwzs >>= 8;
                dwzr -= 8;
            }
            else
            {
                // When the buffer is full, the block is sent and the position is reset, and then
                // the loop stores the pending byte.
                WriteBufferedBytes(dwzt - dwzo);
                dwzt = dwzo;
            }
        }
    }

    protected virtual void WriteBufferedBytes(int count)
    {
        dwzq[0] = (byte)count;
        dwzu.__na7ffa64d6a4f5246f269d349(dwzq, count + 1);
    }

    protected virtual void WriteEndMarker()
    {
        dwzu.__na7ffa64d6a4f5246f269d349(new byte[1], 1);
    }

    private void WriteLastByte()
    {
        byte[] data;
        if (dwzo > 0)
        {
            data = new byte[2];
            data[0] = 1;
            data[1] = (byte)(dwzs & 0xff);
        }
        else
        {
            data = new byte[1];
            data[0] = (byte)(dwzs & 0xff);
        }
        dwzu.__na7ffa64d6a4f5246f269d349(data, data.Length);
    }
}
