/*
 * Collects the bytes of a numeric token from the shared input. Matching starts on one ASCII
 * sequence, and each position advanced past adds its byte to a list. When a digit follows a sign,
 * the match ends: the bytes go to the writer, tagged Numeric, and the collector disables itself.
 */
using System.Collections.Generic;

internal sealed class ByteCollector : ParentBase
{
    private BufferState3 writer;
    private List<byte> collected;

    public ByteCollector(BufferState stream, ParentBase parent) : base(stream, parent)
    {
        // No end-sequence table is configured; TryMatchEnd alone supplies the end condition.
        endSequences = new byte[0][];
        startSequences = new byte[][] { System.Text.Encoding.ASCII.GetBytes(
            StringDecoder2.GetString(1580470449))};
    }

    public BufferState3 GetWriter()
    {
        return this.writer;
    }

    public void SetWriter(BufferState3 value)
    {
        writer = value;
    }

    public override void ResetState()
    {
        // Reset replaces the writer instead of clearing it, so a writer obtained earlier through
        // GetWriter keeps its data.
        this.writer = new BufferState3();
        this.collected = new List<byte>();
        base.ResetState();
    }

    protected override bool TryMatchEnd(int ch, out byte[] mapto, out int nmapto)
    {
        nmapto = (-1);
        mapto = null;
        // A match maps to an empty byte array and reports ch itself as the mapped position.
        if (NumberTextParser.IsDigitAfterSign(this.input, ch))
        {
            nmapto = ch;
            mapto = new byte[0];
            return true;
        }
        return false;
    }

    protected override void AdvanceIndex(int ch)
    {
        this.collected.Add(this.input[ch]);
        base.AdvanceIndex(ch);
    }

    protected override void NotifyObserver()
    {
        // ToArray copies the list, so the buffer handed over does not change if collection
        // continues.
        this.writer.SetBuffer(this.collected.ToArray());
        this.writer.SetOwner(FilterKind2.Numeric);
        this.SetEnabled(false);
        base.NotifyObserver();
    }
}
