/// <summary>
/// A mutable record of start and end tick counts, a label and a vly payload. The constructor
/// creates a payload, so GetPayload is non-null unless SetPayload is given null. Nothing here ties
/// start to end or checks the label.
/// </summary>
internal sealed class Segment2 {
    private long startTicks;
    private string label;
    private vly payload;
    private long endTicks;
    public Segment2() {
        payload = new vly();
    }
    public long GetStartTicks() {
        return startTicks;
    }
    public void SetStartTicks(long value) {
        startTicks = value;
    }
    public string GetLabel() {
        return label;
    }
    public void SetLabel(string value) {
        label = value;
    }
    public vly GetPayload() {
        return payload;
    }
    public void SetPayload(vly value) {
        payload = value;
    }
    public long GetEndTicks() {
        return endTicks;
    }
    public void SetEndTicks(long value) {
        endTicks = value;
    }
}
