/*
 * Run-length encodes each block passed to Write with a small state machine over adjacent byte
 * pairs. Literal bytes are gathered in a 128-byte buffer, and repeats are counted. A run is
 * flushed when the kind of run changes or it reaches 128 bytes. The final run and the end marker
 * go out at the end of the same call.
 */
using System;

internal sealed partial class RunLengthEncoder2 : WriteOnlyStream
{
    /// <summary>
    /// Emits run-length encoded data: a length byte n below 128 is followed by n+1 literal bytes,
    /// while 257-n followed by one byte repeats that byte n times. The whole call always ends with
    /// the end-of-data marker 128, so each Write produces a self-contained stream.
    /// </summary>
    public override void Write(byte[] buffer, int offset, int count)
    {
        // Start means no byte is held yet. Pending means one byte is held but not yet classed.
        // Literal means previous bytes differ, and Repeat means the last bytes are equal.
        int runLength;
        RunState state;
        int current;
        int previous;
        byte[] literal = new byte[128];
        runLength = 0;
        current = 0;
        previous = 0;
        state = RunState.Start;
        for (int i = 0; i < count; i++)
        {
            int index = offset + i;
            // The pair compare always has a predecessor, because the first iteration is in Start.
            // After it, index minus 1 never falls before offset.
            if (state != RunState.Start)
            {
                current = buffer[index];
                previous = buffer[index - 1];
            }
            else
            {
                current = buffer[index];
            }
            switch (state)
            {
                case RunState.Start:
                    state = RunState.Pending;
                    runLength = 0;
                    break;
                case RunState.Pending:
                    if (current == previous)
                    {
                        state = RunState.Repeat;
                        runLength = 2;
                    }
                    else
                    {
                        state = RunState.Literal;
                        literal[0] = (byte)previous;
                        runLength = 1;
                    }
                    break;
                case RunState.Literal:
                    if (current == previous)
                    {
                        // When two equal bytes appear, the literal buffer is flushed without the
                        // held byte. That byte becomes the first of a repeat of 2.
                        WriteLiteralRun(literal, runLength);
                        state = RunState.Repeat;
                        runLength = 2;
                        break;
                    }
                    literal[runLength] = (byte)previous;
                    runLength++;
                    if (runLength == 128)
                    {
                        WriteLiteralRun(literal, runLength);
                        state = RunState.Pending;
                        runLength = 0;
                    }
                    break;
                case RunState.Repeat:
                    if (current != previous)
                    {
                        // The current byte is not part of the finished run. It is held as the new
                        // pending byte.
                        WriteRepeatRun(previous, runLength);
                        state = RunState.Pending;
                        runLength = 0;
                        break;
                    }
                    runLength++;
                    if (runLength == 128)
                    {
                        WriteRepeatRun(current, runLength);
                        // The current byte was counted in the full run, so the next byte starts
                        // fresh in Start.
                        state = RunState.Start;
                    }
                    break;
                default:
                    throw new InvalidOperationException(StringDecoder2.GetString(1580293441));
            }
        }
        // Example: input A A A B C emits 254 A for the three A's. It then emits 1 B C as a
        // two-byte literal, and finally 128. An empty input emits only 128.
        switch (state)
        {
            case RunState.Start:
                break;
            case RunState.Pending:
            case RunState.Literal:
                // In Pending or Literal the last byte is still unwritten, so it is added to the
                // literal buffer. This gives a one-byte literal when only Pending.
                literal[runLength] = (byte)current;
                runLength++;
                WriteLiteralRun(literal, runLength);
                break;
            case RunState.Repeat:
                WriteRepeatRun(current, runLength);
                break;
            default:
                throw new InvalidOperationException(StringDecoder2.GetString(1580293441));
        }
        InnerStream.WriteByte((byte)128);
    }

    private void WriteLiteralRun(byte[] data, int length)
    {
        // A length of 1 to 128 is stored as 0 to 127.
        InnerStream.WriteByte((byte)(length - 1));
        InnerStream.Write(data, 0, length);
    }

    private void WriteRepeatRun(int value, int length)
    {
        // A length of 2 to 128 is stored as 255 down to 129.
        InnerStream.WriteByte((byte)(257 - length));
        InnerStream.WriteByte((byte)value);
    }
}
