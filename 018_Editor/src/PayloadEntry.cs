/// <summary>
/// Plain holder for a string label and a byte array payload. Both start null, and the getters
/// return exactly the references last given to the setters.
/// </summary>
internal sealed class PayloadEntry
{
    private string label;

    private byte[] payload;

    public PayloadEntry()
    {
    }

    internal string GetLabel()
    {
        return label;
    }

    internal void SetLabel(string value)
    {
        label = value;
    }

    internal byte[] GetPayload()
    {
        return payload;
    }

    internal void SetPayload(byte[] value)
    {
        payload = value;
    }
}
