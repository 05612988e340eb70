/*
 * Encodes written bytes as Ascii85 text on the wrapped stream. Bytes collect in groups of four,
 * and each full group becomes five characters, or a single 'z' when all five would be the lowest
 * character. Output lines break after 80 characters. FlushBaseStream encodes any partial group,
 * writes the "~>" terminator once and passes the flush on, and Close runs it before closing the
 * base stream.
 */
using System.IO;

internal sealed class Ascii85Stream : BufferedStreamBase, IDecodeFilter, IMarker
{
    /// <summary>
    /// Set by the first FlushBaseStream, so the tail and terminator are written only once.
    /// </summary>
    private bool finished;
    /// <summary>
    /// Characters still allowed on the current line. PutChar writes a newline (byte 10) when this
    /// reaches zero, so each line holds 80 characters.
    /// </summary>
    private int lineRemaining;
    private int[] inputBuffer = new int[4];
    private int inputCount;
    private int[] outputBuffer = new int[5];

    public Ascii85Stream(Stream stream) : base(stream)
    {
        lineRemaining = 80;
        finished = false;
        inputCount = 0;
    }

    public override void Write(byte[] block, int offset, int length)
    {
        for (int i = 0; i < length; i++)
        {
            WriteByte((int)block[offset + i]);
        }
    }

    public override void WriteByte(int value)
    {
        // Only the low eight bits are kept, so any int is treated as one byte.
        inputBuffer[inputCount] = value & 255;
        inputCount++;
        if (inputCount >= inputBuffer.Length)
        {
            EncodeGroup();
            inputCount = 0;
        }
    }

    public void FlushBaseStream()
    {
        if (!finished)
        {
            finished = true;
            if (inputCount > 0)
            {
                EncodeGroup();
            }

            // With one slot left, PutChar's line break would fall between "~" and ">". An early
            // newline keeps the terminator on one line.
            if (lineRemaining == 1)
            {
                lineRemaining = 80;
                base.WriteByte(10);
            }

            PutChar(126); // ~
            PutChar(62); // >
            // When cujv is also an IMarker, the flush is passed on to it as well.
            if (cujv is IMarker)
            {
                ((IMarker)cujv).FlushBaseStream();
            }
        }
    }

    public override void Close()
    {
        FlushBaseStream();
        base.Close();
    }

    private void EncodeGroup()
    {
        int a = 0;
        // Pads a partial group with zeros. For example, inputCount 2 gives bytes b0, b1, 0, 0, and
        // below only inputCount + 1 = 3 of the five characters are written.
        for (a = inputCount; a < inputBuffer.Length; a++)
        {
            inputBuffer[a] = 0;
        }

        // The shifts are done in int, so a first byte of 128 or more yields a negative value.
        // Widening to long and masking with 0xffffffff restores the unsigned 32-bit group value.
        long b = (inputBuffer[0] << 24 | inputBuffer[1] << 16 | inputBuffer[2] << 8 | inputBuffer[3]) & 0xffffffffL;

        // Each character is the quotient by the next divisor plus 33, and the remainder goes on to
        // the next step. 33 is the lowest character written.
        outputBuffer[0] = (int)(b / FontMetricConstants.MaxSize + 33);
        b %= FontMetricConstants.MaxSize;

        outputBuffer[1] = (int)(b / FontMetricConstants.LargeSize + 33);
        b %= FontMetricConstants.LargeSize;

        outputBuffer[2] = (int)(b / FontMetricConstants.BaseSize + 33);
        b %= FontMetricConstants.BaseSize;

        outputBuffer[3] = (int)(b / 85 + 33);
        outputBuffer[4] = (int)(b % 85 + 33);

        // The 'z' shortcut is used only for a complete group. A partial all-zero group still
        // writes its characters.
        if (inputCount >= inputBuffer.Length)
        {
            if (outputBuffer[0] == 33 && outputBuffer[1] == 33 && outputBuffer[2] == 33 && outputBuffer[3] == 33 && outputBuffer[4] == 33)
            {
                PutChar(122); // z
                return;
            }
        }

        for (int i = 0; i < inputCount + 1; i++)
        {
            PutChar(outputBuffer[i]);
        }
    }

    private void PutChar(int ci)
    {
        if (lineRemaining == 0)
        {
            lineRemaining = 80;
            base.WriteByte(10);
        }

        lineRemaining--;
        base.WriteByte(ci & 255);
    }
}
