/// <summary>
/// Mutable pair of a string label and a byte-array payload, both null until set; the setters store
/// the references they are given.
/// </summary>
internal sealed class ResourceEntry
{
    private string label;
    private byte[] payload;
    public ResourceEntry()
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
