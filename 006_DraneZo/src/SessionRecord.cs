/// <summary>
/// Holds an offset, a label and settings. The settings start as a new SessionSettings, so they are
/// non-null until replaced. The offset defaults to 0 and the label to null.
/// </summary>
internal sealed class SessionRecord
{
    private long offset;

    private string label;
    private SessionSettings settings;

    public SessionRecord()
    {
        settings = new SessionSettings();
    }

    public long GetOffset()
    {
        return offset;
    }

    public void SetOffset(long value)
    {
        offset = value;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public SessionSettings GetSettings()
    {
        return settings;
    }

    public void SetSettings(SessionSettings value)
    {
        settings = value;
    }
}
