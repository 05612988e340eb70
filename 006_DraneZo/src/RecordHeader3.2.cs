/// <summary>
/// Mutable record header holding a timestamp, label, payload and length. It starts with a new empty
/// payload, while the other fields keep their defaults until set.
/// </summary>
internal sealed class RecordHeader3 {
    private long timestamp;
    private string label;
    private Payload payload;
    private long length;
    public RecordHeader3() {
        payload = new Payload();
    }
    public long GetTimestamp() {
        return timestamp;
    }
    public void SetTimestamp(long value) {
        timestamp = value;
    }
    public string GetLabel() {
        return label;
    }
    public void SetLabel(string value) {
        label = value;
    }
    public Payload GetPayload() {
        return payload;
    }
    public void SetPayload(Payload value) {
        payload = value;
    }
    public long GetLength() {
        return length;
    }
    public void SetLength(long value) {
        length = value;
    }
}
