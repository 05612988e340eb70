/*
 * Run-length encodes each Write call's slice to Output by comparing every byte with the one before
 * it. A repeat of 2 to 128 bytes becomes a header of 257 minus the count, followed by the byte.
 * Other bytes go out in literal blocks of up to 128, each with a header of count minus one. A
 * final byte 128 ends the data. Example: A A A B C becomes 254 A, 1 B C, 128.
 */
using System;

internal sealed class RunLengthEncoder2 : EncoderStreamBase
{
    public override void Write(byte[] a, int b, int c)
    {
        // Holds pending literal bytes; 128 is the largest count a header of count minus one can
        // express.
        byte[] buffer = new byte[128];
        int num = 0;
        int num2 = 0;
        int num3 = 0;
        RunLengthEncoder2.EncoderState state = RunLengthEncoder2.EncoderState.Start;
        for (int i = 0; i < c; i++)
        {
            int num4 = b + i;
            // num2 is the current byte and num3 the previous one; Start skips the read because a
            // fresh sequence has no previous byte yet.
            if (state != RunLengthEncoder2.EncoderState.Start)
            {
                num2 = (int)a[num4];
                num3 = (int)a[num4 - 1];
            }
            switch (state)
            {
            case RunLengthEncoder2.EncoderState.Start:
                state = RunLengthEncoder2.EncoderState.Ready;
                num = 0;
                break;
            case RunLengthEncoder2.EncoderState.Ready:
                if (num2 == num3)
                {
                    state = RunLengthEncoder2.EncoderState.Run;
                    num = 2;
                }
                else
                {
                    state = RunLengthEncoder2.EncoderState.Literal;
                    buffer[0] = (byte)num3;
                    num = 1;
                }
                break;
            case RunLengthEncoder2.EncoderState.Literal:
                if (num2 == num3)
                {
                    // The previous byte opens the run, so the literal is flushed without it and
                    // the run starts at a count of 2.
                    this.WriteLiteral(buffer, num);
                    state = RunLengthEncoder2.EncoderState.Run;
                    num = 2;
                }
                else
                {
                    buffer[num] = (byte)num3;
                    num++;
                    if (num == 128)
                    {
                        this.WriteLiteral(buffer, num);
                        state = RunLengthEncoder2.EncoderState.Ready;
                        num = 0;
                    }
                }
                break;
            case RunLengthEncoder2.EncoderState.Run:
                if (num2 != num3)
                {
                    // The differing current byte is not counted yet; on the next step Ready treats
                    // it as the previous byte.
                    this.WriteRun(num3, num);
                    state = RunLengthEncoder2.EncoderState.Ready;
                    num = 0;
                }
                else
                {
                    num++;
                    if (num == 128)
                    {
                        this.WriteRun(num2, num);
                        // After a full 128-byte run, Start makes the next byte open a fresh
                        // sequence instead of comparing it with the finished run.
                        state = RunLengthEncoder2.EncoderState.Start;
                    }
                }
                break;
            default:
                throw new InvalidOperationException(StringTable5.Lookup(-845089109));
            }
        }
        switch (state)
        {
        case RunLengthEncoder2.EncoderState.Start:
            break;
        case RunLengthEncoder2.EncoderState.Ready:
        case RunLengthEncoder2.EncoderState.Literal:
            // Bytes enter the buffer one step late, as the previous byte, so the last input byte
            // still has to be added here.
            buffer[num] = a[b + c - 1];
            num++;
            this.WriteLiteral(buffer, num);
            break;
        case RunLengthEncoder2.EncoderState.Run:
            this.WriteRun(num2, num);
            break;
        default:
            throw new InvalidOperationException(StringTable5.Lookup(-845089109));
        }
        this.Output.WriteByte(128);
    }

    private void WriteLiteral(byte[] a, int b)
    {
        RunLengthEncoder2 self = this;
        self.Output.WriteByte((byte)(b - 1));
        self.Output.Write(a, 0, b);
    }

    private void WriteRun(int a, int b)
    {
        RunLengthEncoder2 self = this;
        self.Output.WriteByte((byte)(257 - b));
        self.Output.WriteByte((byte)a);
    }

    enum EncoderState
    {
        Start = 0,
        Ready,
        Literal,
        Run
    }
}
