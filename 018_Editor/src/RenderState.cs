/// <summary>
/// Holder for a WiCollection of options, a timestamp and a label. The constructor supplies a new
/// WiCollection, so GetOptions is non-null until SetOptions stores another value, which may be
/// null. The timestamp starts at zero and the label at null.
/// </summary>
internal sealed class RenderState
{
    private WiCollection options;

    private long timestamp;

    private string label;

    public RenderState()
    {
        this.options = new WiCollection();
    }

    public WiCollection GetOptions()
    {
        return this.options;
    }

    public void SetOptions(WiCollection value)
    {
        this.options = value;
    }

    public long GetTimestamp()
    {
        return this.timestamp;
    }

    public void SetTimestamp(long value)
    {
        this.timestamp = value;
    }

    public string GetLabel()
    {
        return this.label;
    }

    public void SetLabel(string value)
    {
        this.label = value;
    }
}
