/// <summary>
/// Holds a sequence number, a label and a uzg payload. The constructor creates a fresh payload so
/// it starts non-null, while the label starts null.
/// </summary>
internal sealed class RecordEntry3
{
    public long GetSequenceNumber() { return this.sequenceNumber; }
    public void SetSequenceNumber(long value) { sequenceNumber = value; }
    public string GetLabel() { return this.label; }
    public void SetLabel(string value) { label = value; }
    public uzg GetPayload() { return payload; }
    public void SetPayload(uzg value) { payload = value; }

    public RecordEntry3() { this.payload = new uzg(); }

    private long sequenceNumber;
    private string label;
    private uzg payload;
}
