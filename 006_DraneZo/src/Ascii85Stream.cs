/*
 * Encodes the bytes written to it as Ascii85 text on the wrapped stream. Each group of four bytes
 * becomes five characters counted up from '!', a full all-zero group becomes 'z', and output lines
 * break after 80 characters. WriteByte gathers bytes into the tuple buffer and encodes each group
 * as soon as it is full. Reset encodes any partial group, writes the "~>" terminator only once,
 * and then passes the reset on to the inner stream if that stream also supports it. Close calls
 * Reset before closing the base stream.
 */
using System.IO;

internal sealed class Ascii85Stream : StreamBase, IEncoderSink, IResettable2
{
    private bool finished;
    /// <summary>
    /// Characters still allowed on the current output line; Emit starts a new line when this
    /// reaches zero.
    /// </summary>
    private int lineRemaining;
    /// <summary>
    /// Bytes currently held in tuple, from 0 to 3 between calls.
    /// </summary>
    private int tupleCount;
    private int[] tuple = new int[4];
    private int[] encoded = new int[5];

    public Ascii85Stream(Stream stream) : base(stream)
    {
        lineRemaining = 80;
        finished = false;
        tupleCount = 0;
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        for (int i = 0; i < count; i++)
        {
            WriteByte(buffer[offset + i]);
        }
    }

    public override void WriteByte(int value)
    {
        // Only the low eight bits of the value are kept.
        tuple[tupleCount] = value & 255;
        tupleCount++;
        if (tupleCount >= tuple.Length)
        {
            EncodeTuple();
            tupleCount = 0;
        }
    }

    public void Reset()
    {
        if (!finished)
        {
            finished = true;
            if (tupleCount > 0)
            {
                EncodeTuple();
            }
            // With one slot left, '~' would end the line and '>' would start the next, so the line
            // is broken first to keep "~>" together.
            if (lineRemaining == 1)
            {
                lineRemaining = 80;
                base.WriteByte('\n');
            }
            Emit('~');
            Emit('>');
            IResettable2 resettable = innerStream as IResettable2;
            if (resettable != null)
            {
                resettable.Reset();
            }
        }
    }

    public override void Close()
    {
        Reset();
        base.Close();
    }

    private void EncodeTuple()
    {
        // A partial group is padded with zero bytes before it is encoded.
        for (int i = tupleCount; i < tuple.Length; i++)
        {
            tuple[i] = 0;
        }
        // The mask undoes sign extension when tuple[0] is 128 or more and the int shift comes out
        // negative.
        long value = (tuple[0] << 24 | tuple[1] << 16 | tuple[2] << 8 | tuple[3]) & 4294967295L;
        encoded[0] = (int)(value / Ascii85Constants.Base85Fourth + 33L);
        value %= Ascii85Constants.Base85Fourth;
        encoded[1] = (int)(value / Ascii85Constants.Base85Cubed + 33L);
        value %= Ascii85Constants.Base85Cubed;
        encoded[2] = (int)(value / Ascii85Constants.Base85Squared + 33L);
        value %= Ascii85Constants.Base85Squared;
        encoded[3] = (int)(value / 85L + 33L);
        encoded[4] = (int)(value % 85L + 33L);
        // 'z' is used only for a full group of four zeros; a zero partial group still emits its
        // characters.
        if (tupleCount >= tuple.Length && encoded[0] == 33 && encoded[1] == 33 && encoded[2] == 33 && encoded[3] == 33 && encoded[4] == 33)
        {
            Emit('z');
        }
        else
        {
            // n real bytes give n+1 characters; for example, the bytes 0,0,0,1 give value 1 and
            // the characters "!!!!\"", while a single 0 byte gives "!!".
            for (int i = 0; i < tupleCount + 1; i++)
            {
                Emit(encoded[i]);
            }
        }
    }

    private void Emit(int value)
    {
        if (lineRemaining == 0)
        {
            lineRemaining = 80;
            base.WriteByte('\n');
        }
        lineRemaining--;
        base.WriteByte((byte)value);
    }
}
